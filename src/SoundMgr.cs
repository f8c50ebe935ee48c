/*
 * Lives across loads with its own AudioSource. Effects play as one-shots by index, while the lobby
 * music replaces the clip and starts it.
 */
using UnityEngine;

// Sound effects and music, kept across loads.
public class SoundMgr : MonoBehaviour
{
	public AudioClip[] effects;
	public AudioClip bgmLoby;
	AudioSource source;

	void Awake()
	{
		TagMgr.SoundMgr = this;
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySoundEff(int i)
	{
		source.PlayOneShot(effects[i]);
	}

	public void PlaySoundBGMLoby()
	{
		source.clip = bgmLoby;
		source.Play();
	}
}

using UnityEngine;

// The offer of an item for watching a video.
public class PopupIngame : MonoBehaviour
{
	public UILabel itemDes;
	public GameObject[] icons;

	public void SetPopup(int idx)
	{
		foreach (GameObject icon in icons)
			icon.SetActive(false);
	}

	public void OK()
	{
		TagMgr.GameUIMgr.advertise.SetActive(false);
		TagMgr.GameUIMgr.itmeBtn.SetActive(true);
		TagMgr.GameUIMgr.UnityAdShow();
		Close();
	}

	public void Close()
	{
		Time.timeScale = 1f;
		Destroy(gameObject);
	}
}

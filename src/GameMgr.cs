using UnityEngine;

// The game scene; isPause holds until the touch screen is left.
public class GameMgr : MonoBehaviour
{
	public bool isPause = true;

	void Awake()
	{
		TagMgr.GameMgr = this;
	}

	void Start()
	{
		if (TagMgr.LoadingMgr != null)
		{
			Destroy(TagMgr.LoadingMgr.gameObject);
			TagMgr.LoadingMgr = null;
		}
	}
}

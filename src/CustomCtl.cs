using UnityEngine;

// The custom mission panel.
public class CustomCtl : MonoBehaviour
{
	void Awake()
	{
		TagMgr.CustomCtl = this;
	}

	public void Init()
	{
		CustomOnClick.isCustomMission = false;
	}
}

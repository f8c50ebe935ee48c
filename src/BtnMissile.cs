using UnityEngine;

// The missile button; its label shows the count left.
public class BtnMissile : MonoBehaviour
{
	void Awake()
	{
		TagMgr.BtnMissile = this;
	}

	public void Init()
	{
		GetComponent<UILabel>().text = TagMgr.AirplaneCtl.missileCnt.ToString();
	}
}

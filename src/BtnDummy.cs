using UnityEngine;

// The dummy button; its label shows the count left.
public class BtnDummy : MonoBehaviour
{
	void Awake()
	{
		TagMgr.BtnDummy = this;
	}

	public void Init()
	{
		GetComponent<UILabel>().text = TagMgr.AirplaneCtl.dummyCnt.ToString();
	}
}

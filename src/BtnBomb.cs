using UnityEngine;

// The bomb button; its label shows the count left.
public class BtnBomb : MonoBehaviour
{
	void Awake()
	{
		TagMgr.BtnBomb = this;
	}

	public void Init()
	{
		GetComponent<UILabel>().text = TagMgr.AirplaneCtl.bombCnt.ToString();
	}
}

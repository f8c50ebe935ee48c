using UnityEngine;

// The camp choice panel: two buttons choose camp 1 or 2; the close button shows once a camp was chosen.
public class CampChoice : MonoBehaviour
{
	public GameObject closeBtn;

	void Awake()
	{
		TagMgr.CampChoice = this;
	}

	public void SetCmapChoice(bool isFirst)
	{
		closeBtn.SetActive(!isFirst);
	}

	public void ChoiceCamp1() { Choice(1); }
	public void ChoiceCamp2() { Choice(2); }

	void Choice(int group)
	{
		bool isFirst = Constant.Instance.userGroup == 0;
		Constant.Instance.userGroup = group;
		TableMgr.SaveForEncrypt(true);
		TagMgr.MainUIMgr.CampChoice_SetActive(false);
		if (isFirst)
			TagMgr.MainUIMgr.Statr_GameScene_Tutorial();
	}
}

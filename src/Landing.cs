using UnityEngine;

// The landing panel: the mission's success or failure, and the result ad.
public class Landing : MonoBehaviour
{
	public static bool isComplete;
	public GameObject success;
	public GameObject failure;

	void Awake()
	{
		TagMgr.Landing = this;
	}

	public void SetLanding()
	{
		success.SetActive(isComplete);
		failure.SetActive(!isComplete);
		if (Constant.Instance.userFreeAD == 0)
			TagMgr.GameUIMgr.GoogleAdShowResult();
	}
}

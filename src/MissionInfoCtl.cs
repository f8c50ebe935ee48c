using UnityEngine;

// The mission info panel; mSelectIdx is the mission slot chosen on the episode screen.
public class MissionInfoCtl : MonoBehaviour
{
	public static int mSelectIdx;

	void Awake()
	{
		TagMgr.MissionInfoCtl = this;
	}
}

using UnityEngine;

// The episode screen: the mission of each slot, -1 where locked, as the scene sets it.
public class EpisodeCtl : MonoBehaviour
{
	public static int[] missionIdx;
	public int[] missions;

	void Awake()
	{
		missionIdx = missions;
	}
}

using UnityEngine;
using System.Collections.Generic;

// The menu's fighter carousel: steps through the owned fighters; the one shown is flown in the game.
public class MainPivot : MonoBehaviour
{
	public static int idx;
	List<int> owned = new List<int>();

	void Awake()
	{
		TagMgr.MainPivot = this;
	}

	void Start()
	{
		ReSet();
	}

	public void ReSet()
	{
		owned.Clear();
		for (int i = 0; i < Constant.Instance.userAirplaneIdx.Length; i++)
			if (Constant.Instance.userAirplaneIdx[i] == 'O')
				owned.Add(i);
		if (!owned.Contains(idx))
			idx = owned[0];
	}

	public void SetLeft() { Step(-1); }
	public void SetRight() { Step(1); }

	void Step(int d)
	{
		idx = owned[(owned.IndexOf(idx) + d + owned.Count) % owned.Count];
	}
}

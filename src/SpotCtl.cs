using UnityEngine;
using System;

// The mission's flight time, counted down while the game runs.
public class SpotCtl : MonoBehaviour
{
	public float LimitedTime = 180f;

	void Awake()
	{
		TagMgr.SpotCtl = this;
	}

	void Update()
	{
		if (!TagMgr.GameMgr.isPause)
			LimitedTime = Math.Max(0f, LimitedTime - Time.deltaTime);
	}
}

using UnityEngine;

// Kept across loads from the loading scene on.
public class AirplaneMgr : MonoBehaviour
{
	void Awake()
	{
		TagMgr.AirplaneMgr = this;
		DontDestroyOnLoad(gameObject);
	}
}

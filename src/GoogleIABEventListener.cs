using UnityEngine;

// The in-app billing listener, made once by the menu and kept across loads.
public class GoogleIABEventListener : MonoBehaviour
{
	void Awake()
	{
		TagMgr.MyGoogleIABEventListener = this;
		DontDestroyOnLoad(gameObject);
	}
}

using UnityEngine;

// The profile panel.
public class Profile : MonoBehaviour
{
	public GameObject InputNickName;

	void Awake()
	{
		TagMgr.Profile = this;
	}
}

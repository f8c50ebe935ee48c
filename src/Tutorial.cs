using UnityEngine;

// The tutorial panel, shown in the tutorial scenes.
public class Tutorial : MonoBehaviour
{
	public bool isTutorialActive()
	{
		return gameObject.activeSelf;
	}
}

using UnityEngine;

// The tutorial panel, shown in the tutorial scenes; a tap on it ends the tutorial.
public class Tutorial : MonoBehaviour
{
	public bool isTutorialActive()
	{
		return gameObject.activeSelf;
	}

	void OnClick()
	{
		gameObject.SetActive(false);
	}
}

using UnityEngine;

// The start button of the custom mission panel.
public class CustomOnClick : MonoBehaviour
{
	public static bool isCustomMission;

	void OnClick()
	{
		isCustomMission = true;
		LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
		Application.LoadLevel("LoadingUIScene");
	}
}

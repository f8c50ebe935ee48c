using UnityEngine;

// The loading scene (LoadingUIScene): kept across the load, it loads sceneName.
public class LoadingMgr : MonoBehaviour
{
	public const string SCENE_MENU = "MenuScene";
	public const string SCENE_GAME = "GameScene";
	public const string SCENE_A_TUTORIAL = "TutorialAScene";
	public const string SCENE_C_TUTORIAL = "TutorialCScene";

	public static string sceneName = SCENE_MENU;

	void Awake()
	{
		TagMgr.LoadingMgr = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Application.LoadLevel(sceneName);
	}
}

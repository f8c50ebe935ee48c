// The scenes, built in code as Unity would load them: each object with its fields set, then woken.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder makes its objects under an inactive root, assigns their fields, and switches the
/// root on only at the end. As a result, no object wakes before its references are set.
/// </summary>
public static class Scenes
{
	public const string Loading = "LoadingUIScene";
	/// <summary>
	/// This is the name of the scene last built, which Program's Run compares against Loading.
	/// </summary>
	public static string current;
	/// <summary>
	/// At most one of menu and game is set; Build clears both first, so the manager of the previous
	/// scene is never used.
	/// </summary>
	public static MainUIMgr menu;
	public static GameUIMgr game;

	public static void Build(string name)
	{
		current = name;
		menu = null;
		game = null;
		// Any name other than the loading and menu scenes builds the game scene, with the tutorial
		// shown for every name except SCENE_GAME, for example TutorialAScene.
		if (name == Loading)
			BuildLoading();
		else if (name == LoadingMgr.SCENE_MENU)
			BuildMenu();
		else
			BuildGame(name != LoadingMgr.SCENE_GAME);
	}

	// The objects kept across loads are made only while TagMgr has none, so each exists once.
	static void BuildLoading()
	{
		if (TagMgr.LoadingMgr == null)
			new GameObject("LoadingMgr").AddComponent<LoadingMgr>();
		if (TagMgr.AirplaneMgr == null)
			new GameObject("AirplaneMgr").AddComponent<AirplaneMgr>();
		if (TagMgr.SoundMgr == null)
		{
			SoundMgr sound = new GameObject("SoundMgr").AddComponent<SoundMgr>();
			// There are 20 clips, effect0 to effect19; PlaySoundEff indexes this array, so an
			// index of 20 or more throws.
			sound.effects = Enumerable.Range(0, 20).Select(i => new AudioClip { name = "effect" + i }).ToArray();
			sound.bgmLoby = new AudioClip { name = "bgm_lobby" };
		}
	}

	static void BuildMenu()
	{
		// menu is set before building starts, so Popups and State can already see it.
		MainUIMgr m = menu = Root<MainUIMgr>();
		// Wire must run first, because it creates every GameObject field that the lines below use.
		// The two listener names go under the inactive Prefabs holder.
		Wire(m, "GoogleIABEventListener", "StoreKitEventListener");
		// Popups reads the children of Anchor as the open popups.
		m.Anchor = Child(m.transform, "Anchor").transform;
		m.userImgTexture = Make<UITexture>("userImgTexture", m.transform);
		m.userImgSprite = Make<UISprite>("userImgSprite", m.transform);
		// _Popup starts with an underscore, so Wire put it under Prefabs. The components added
		// here make it a popup template.
		PopupPrefab(m._Popup);
		m._WaitPopup.AddComponent<WaitPopup>();
		m.GoogleIABEventListener.AddComponent<GoogleIABEventListener>();
		Nest(m.main, m.PleaseUpdateNewVersion);
		Nest(m.store_02, m.UIGrid_G, m.UIGrid_M);
		Nest(m.allRank, m.allRankLoading);
		Nest(m.nationRank, m.nationRankLoading);
		Nest(m.nationMyRank, m.nationMyRankLoading);
		// closeBtn is not a manager field, so Wire does not make it and it is created here.
		m.campChoice.AddComponent<CampChoice>().closeBtn = Child(m.campChoice.transform, "closeBtn");
		(m.Profile.AddComponent<Profile>().InputNickName = Child(m.Profile.transform, "InputNickName")).SetActive(false);
		m.mainpivot.AddComponent<MainPivot>();
		m.mission_info.AddComponent<MissionInfoCtl>();
		// Slots 3 and 4 are locked with -1. EpisodeCtl.Awake copies this array, so it must be set
		// before the root is switched on.
		m.mission_ep.AddComponent<EpisodeCtl>().missions = new int[] { 0, 1, 2, -1, -1 };
		m.custom_mission.AddComponent<CustomCtl>();
		// Program's "custom" command finds this button through GetComponentInChildren under
		// custom_mission.
		Make<CustomOnClick>("start", m.custom_mission.transform);
		MSCloudCtl clouds = Make<MSCloudCtl>("MSCloud", m.transform);
		clouds.clouds = new UISprite[] { Make<UISprite>("cloud0", clouds.transform), Make<UISprite>("cloud1", clouds.transform) };
		Make<PushAndroid>("PushAndroid", m.transform);
		// Off looks each name up with GetField, so a name that is not a public field of the
		// manager throws.
		Off(m, "main PleaseUpdateNewVersion mission mission_info mission_ep custom_mission store_01 store_02 UIGrid_G UIGrid_M " +
			"option Profile Rank allRank nationRank nationMyRank campChoice choice_camp_pop mainpivot w1_b_lobbybackground storepivot w1_b_shopbackground");
		m.gameObject.SetActive(true);
	}

	// The tutorial scenes are the game scene with the tutorial shown.
	static void BuildGame(bool tutorial)
	{
		GameUIMgr g = game = Root<GameUIMgr>();
		// The holder is kept so that the effect and weapon prefabs can be made under it below.
		Transform prefabs = Wire(g, "npcHpGreenBar", "npcHpRedBar");
		g.Anchor = Child(g.transform, "Anchor").transform;
		Nest(g.store_02, g.UIGrid_G, g.UIGrid_M);
		Make<Camera>("Camera", g.transform);
		PopupPrefab(g._Popup);
		g._WaitPopup.AddComponent<WaitPopup>();
		PopupIngame offer = g._PopupIngame.AddComponent<PopupIngame>();
		offer.itemDes = g._PopupIngame.AddComponent<UILabel>();
		// There are four icons, and PopupIngame.SetPopup hides them all.
		offer.icons = Enumerable.Range(0, 4).Select(i => Child(g._PopupIngame.transform, "icon" + i)).ToArray();
		g._DropItemText.AddComponent<DropItemText>();
		g._DropItemText.AddComponent<UILabel>();
		g.npcHpGreenBar.AddComponent<UISprite>();
		g.npcHpRedBar.AddComponent<UISprite>();
		Landing landing = g.landing.AddComponent<Landing>();
		landing.success = Child(g.landing.transform, "success");
		landing.failure = Child(g.landing.transform, "failure");
		g.tutorial.AddComponent<Tutorial>();

		Transform inGame = g.inGame.transform;
		Make<BtnGun>("BtnGun", inGame).gameObject.AddComponent<UISprite>();
		Make<BtnBomb>("BtnBomb", inGame).gameObject.AddComponent<UILabel>();
		Make<BtnMissile>("BtnMissile", inGame).gameObject.AddComponent<UILabel>();
		Make<BtnDummy>("BtnDummy", inGame).gameObject.AddComponent<UILabel>();
		Make<AirPlaneHP>("AirPlaneHP", inGame).gameObject.AddComponent<UISprite>();
		Make<GameMgr>("GameMgr", g.transform);
		Make<SpotCtl>("SpotCtl", g.transform);
		// There are three effect prefabs, so EffectMgr.Create returns null for any index from 3
		// up.
		Make<EffectMgr>("EffectMgr", g.transform).effects = Enumerable.Range(0, 3).Select(i => Child(prefabs, "effect" + i)).ToArray();
		// AirplaneCtl.Start calls Init on the three weapon buttons and the HP bar, which register
		// themselves in TagMgr in their Awake.
		AirplaneCtl plane = Make<AirplaneCtl>("Airplane", g.transform);
		plane.bullet = Child(prefabs, "bullet");
		plane.missile = Child(prefabs, "missile");
		plane.bomb = Child(prefabs, "bomb");
		plane.flechette = Child(prefabs, "flechette");
		plane.gunAim = Child(plane.transform, "gunAim");
		plane.w1_plane_dy_smoke02 = Child(plane.transform, "w1_plane_dy_smoke02").transform;
		// The tutorial object is switched off only in the plain game scene; for example,
		// BuildGame(true) leaves it on.
		Off(g, "store_02 UIGrid_G UIGrid_M GameText Bomb_empty_text rocket_empty_text refresh_empty_text gun_empty_text" + (tutorial ? "" : " tutorial"));
		g.gameObject.SetActive(true);
	}

	// The manager's object is woken once the whole scene is built, as Unity wakes a loaded scene.
	static T Root<T>() where T : MonoBehaviour, new()
	{
		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		return root.AddComponent<T>();
	}

	// Each GameObject field of the manager gets a plain GameObject named after it; the prefabs are kept
	// under an inactive holder, so they never run while their copies do.
	static Transform Wire(MonoBehaviour manager, params string[] prefabNames)
	{
		Transform prefabs = Child(manager.transform, "Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		foreach (FieldInfo f in manager.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(manager, Child(f.Name.StartsWith("_") || prefabNames.Contains(f.Name) ? prefabs : manager.transform, f.Name));
		return prefabs;
	}

	static void Nest(GameObject parent, params GameObject[] children)
	{
		foreach (GameObject child in children)
			child.transform.parent = parent.transform;
	}

	static void Off(MonoBehaviour manager, string names)
	{
		foreach (string name in names.Split(' '))
			((GameObject)manager.GetType().GetField(name).GetValue(manager)).SetActive(false);
	}

	static void PopupPrefab(GameObject prefab)
	{
		prefab.AddComponent<Popup>();
		prefab.AddComponent<UIPanel>();
		prefab.AddComponent<UILabel>();
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Make<T>(string name, Transform parent) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	// The open popups of the scene, oldest first.
	public static GameObject[] Popups()
	{
		// The loading scene has neither manager, so it returns an empty array.
		if (menu == null && game == null)
			return new GameObject[0];
		Transform anchor = menu != null ? menu.Anchor : game.Anchor;
		// Only direct children of Anchor that carry Popup or PopupIngame are counted, in child
		// order.
		return anchor.Cast<Transform>().Select(t => t.gameObject).Where(go => go.GetComponent<Popup>() != null || go.GetComponent<PopupIngame>() != null).ToArray();
	}
}

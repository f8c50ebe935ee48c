// The start: plays Unity's part. Builds the scenes out of GameObjects with the game's classes, runs
// frames through the engine stand-in and turns typed lines into button presses.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game from the console. Start builds the loading scene, and then each input line goes
/// through Do, which sends a message or sets a static value. Do then runs frames and returns the
/// State line.
/// </summary>
public static class Program
{
	// The handlers that the buttons of each scene's manager call.
	static string[] menuButtons = ("Main_GoMissionEp Main_GoStore Main_GoCoin Main_GoCash Main_GoOption Main_GoProfile Main_GoCallHome " +
		"Main_GoCallMarket Main_GoCampChoice Main_Left Main_Right Main_GoRank MissionEp_GoMain MissionEp_GoMissionInfo " +
		"MissionEp_GoCustomMission MissionInfo_GoEp MissionInfo_StartMission CustomMission_GoMissionEp Store_GoMain Coin_GoMain " +
		"Cash_GoMain Option_GoMain Profile_GoMain Rank_GoMain Rank_GoAllRank Rank_GoNationRank Rank_GoNationMyRank " +
		"Choice_Camp_Pop_OK AirplaneBuy GetMMoney GoPleaseUpdateNewVersion GoShare GoFacebook GoGoogle UnityAdShow " +
		"Statr_GameScene_Tutorial").Split(' ');
	static string[] gameButtons = ("TouchScreen_GameStar InGame_Pause InGame_GoLanding InGame_TouchMe InGame_GunPress InGame_GunRelease " +
		"InGame_BoosterUpPress InGame_BoosterUpRelease InGame_BombPress InGame_BombRelease InGame_MissilePress " +
		"InGame_MissileRelease InGame_DummyRelease Landing_ReStart Pause_InGame Pause_MainMenu Pause_SelectMission " +
		"Pause_GyroReSetting Pause_GoCoin Pause_GoCash CoinCash_GoPause Pause_ItemGet GetMMoney ReGyroSetting ShowAd " +
		"GoogleAdShowVideo").Split(' ');

	public static void Main(string[] args)
	{
		// Each flag counts wherever it appears among the arguments, and any other argument is
		// ignored.
		Start(args.Contains("--debug"), args.Contains("--offline"));
		Console.WriteLine(State());
		string line;
		// Reading stops at end of input, at a line that trims to "quit", or once
		// Engine.quitRequested is set, which is checked before each read.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Do(line));
	}

	public static void Start(bool debug, bool offline)
	{
		// This is set before any scene is built, so the first Awake and Start already see it.
		Debug.isDebugBuild = debug;
		if (offline)
			Application.internetReachability = NetworkReachability.NotReachable;
		Engine.sceneBuilder = Scenes.Build;
		Scenes.Build(Scenes.Loading);
		// Run does not return while Scenes.current is the loading scene, so the first state line
		// already shows the scene that comes after it.
		Run(1);
	}

	// One typed line: a button or a command; then frames run and the state line is returned.
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		// A missing second word counts as 1, and a second word that is not a number makes
		// int.Parse throw. Words are split on single spaces, so a double space gives an empty
		// word.
		int n = words.Length > 1 ? int.Parse(words[1]) : 1;
		// The cast gives the ?? a common type. In the loading scene both managers are null, and a
		// button word then throws at SendMessage.
		MonoBehaviour manager = (MonoBehaviour)Scenes.menu ?? Scenes.game;
		switch (words[0])
		{
		case "escape": Engine.PressKey(KeyCode.Escape); break;
		case "store": StoreCtl.selectidx = n; break;
		case "item": Pause.idx = n; break;
		case "mission": MissionInfoCtl.mSelectIdx = n; break;
		case "ad": Scenes.game.CreateAdButton(n); break;
		case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
		case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
		case "background": manager.gameObject.SendMessage("OnApplicationPause", true); break;
		// Popups lists the oldest first, so Last is the newest popup; with no popup open, Last
		// throws.
		case "ok": Scenes.Popups().Last().SendMessage("OK"); break;
		case "close": Scenes.Popups().Last().SendMessage("Close"); break;
		case "camp": TagMgr.CampChoice.gameObject.SendMessage("ChoiceCamp" + n); break;
		case "custom": Scenes.menu.custom_mission.GetComponentInChildren<CustomOnClick>().gameObject.SendMessage("OnClick"); break;
		case "tutorial": Scenes.game.tutorial.SendMessage("OnClick"); break;
		// For example, "frames 5" runs 4 frames here and the Run(1) after the switch makes the
		// fifth.
		case "frames": Run(n - 1); break;
		case "show": break;
		default:
			if ((Scenes.menu != null ? menuButtons : gameButtons).Contains(words[0]))
				manager.gameObject.SendMessage(words[0]);
			else
				Console.WriteLine("unknown: " + line);
			break;
		}
		// Every line, unknown ones included, runs a frame before the state is read, so a message
		// has taken effect by then.
		Run(1);
		return State();
	}

	// Frames run while a scene load is under way, so that the next line meets the new scene ready.
	static void Run(int frames)
	{
		// The outer loop counts frames. The inner loop repeats Engine.Frame while it returns true
		// or while the loading scene is current, so one count can span several engine frames.
		for (int i = 0; i < frames && !Engine.quitRequested; i++)
			while (Engine.Frame() || Scenes.current == Scenes.Loading)
			{
			}
	}

	public static string State()
	{
		MonoBehaviour manager = (MonoBehaviour)Scenes.menu ?? Scenes.game;
		Constant c = Constant.Instance;
		// This lists the manager's public GameObject fields whose objects are active in the
		// hierarchy, by field name, joined with commas.
		string active = manager == null ? "" : string.Join(",", manager.GetType().GetFields()
			.Where(f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(manager)).activeInHierarchy).Select(f => f.Name));
		string popups = string.Join("|", Scenes.Popups().Select(p => p.GetComponent<UILabel>().text));
		string state = string.Format("scene={0} active={1} gold={2} m={3} bp={4} wait={5} popups=[{6}] timeScale={7}",
			Scenes.current, active, c.userGold, c.userM, c.userBP, WaitPopup.state, popups, Time.timeScale);
		AirplaneCtl a = TagMgr.AirplaneCtl;
		// HP, weapons and time are added only in the game scene, where Awake has just registered
		// AirplaneCtl and SpotCtl in TagMgr.
		if (Scenes.game != null)
			state += string.Format(" hp={0} bomb={1} missile={2} dummy={3} speed={4} time={5:0.##}", a.hp, a.bombCnt, a.missileCnt, a.dummyCnt, a.speed, TagMgr.SpotCtl.LimitedTime);
		return state;
	}
}

/*
 * Xunit tests that drive the menu the way a player does, through the Play helpers. Each test first
 * calls Start, which resets every static and, unless keepData is set, points the program at a
 * fresh data directory. It then types lines with Do and checks the returned state line (gold, m,
 * bp, wait, popups, active objects), the console log in Out and the JSON in Cloud. A restart with
 * keepData reuses the last directory, so it checks what was persisted. Calls to Do before any
 * Start would run against stale statics.
 */
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using AssemblyCSharp;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void StartUpLoadsTablesRestoresTheSaveAndShowsTheCampPopupOnce()
	{
		string s = Start(debug: true);
		// Without the camp popup being dismissed, the first two active objects are the menu and
		// then the camp popup.
		Assert.Equal(new[] { "main", "choice_camp_pop" }, Active(s).Take(2));
		Assert.Equal(6, TableMgr.fighter.Length);
		Assert.Equal("Purchase complete.", TableMgr.Text_UIGetText(20));
		// The state line on the restart shows the argument order: 5, 7, 70 come back as bp=5, m=7,
		// gold=70.
		User.UpdateUser(5, 7, 70);
		User.userGroup = 1;
		// Saves these values so the keepData restart below reads them back instead of defaults.
		TableMgr.SaveForEncrypt(true);
		// Dismissing the popup here is what the restart checks: it must not appear a second time.
		Do("Choice_Camp_Pop_OK");

		s = Start(keepData: true);
		Assert.Contains("gold=70 m=7 bp=5 ", s);
		Assert.Equal(1, User.userGroup);
		Assert.DoesNotContain("choice_camp_pop", Active(s));
		Assert.DoesNotContain("campChoice", Active(s));
	}

	[Fact]
	public void FirstRunRegistersTheUserEvenWhenTheNameIsTaken()
	{
		Start(offline: true);
		// Registers the same name in the cloud directly, so the program's own registration meets
		// an existing user.
		new ServiceAPI("key", "secret").BuildUserService().CreateUser(User.userName, "pw", "mail", new UserResponseCreate());
		Do("online", "show");
		// Going online and drawing a frame registers the user despite the clash; CreateDB becomes
		// 1.
		Assert.Equal(1, User.CreateDB);
		Assert.Contains("\"user\":[{\"userName\":\"" + User.userName, Cloud);

		User.CreateDB = 0;
		// With the flag cleared, two frames set it back to 1. Splitting on userGold and skipping
		// the first piece counts exactly one user record, so nothing was written twice.
		Do("frames 2");
		Assert.Equal(1, User.CreateDB);
		Assert.Single(Cloud.Split("\"userGold\"").Skip(1));
		// The flag survives an offline restart, so registration is not retried.
		Start(keepData: true, offline: true);
		Assert.Equal(1, User.CreateDB);
	}

	[Fact]
	public void PanelsOpenAndGoBackByButtonAndByEscape()
	{
		Start(debug: true);
		Do("Choice_Camp_Pop_OK");
		// Each triple is (open button, panel object, back button); every panel is closed once by
		// its button and once by escape.
		var panels = new[] { ("Main_GoMissionEp", "mission_ep", "MissionEp_GoMain"), ("Main_GoStore", "store_01", "Store_GoMain"),
			("Main_GoCoin", "UIGrid_M", "Coin_GoMain"), ("Main_GoCash", "UIGrid_G", "Cash_GoMain"), ("Main_GoOption", "option", "Option_GoMain"),
			("Main_GoProfile", "Profile", "Profile_GoMain"), ("Main_GoRank", "allRank", "Rank_GoMain") };
		foreach (var (open, panel, back) in panels)
			foreach (string close in new[] { back, "escape" })
			{
				string s = Do(open);
				Assert.Contains(panel, Active(s));
				Assert.DoesNotContain("main", Active(s));
				s = Do(close);
				Assert.Contains("main", Active(s));
				Assert.DoesNotContain(panel, Active(s));
			}
		// Escape and the back buttons inside the mission panel go back one level, to mission_ep,
		// not to the menu.
		Assert.Contains("mission_info", Active(Do("Main_GoMissionEp", "MissionEp_GoMissionInfo")));
		Assert.Contains("mission_ep", Active(Do("escape")));
		Assert.Contains("mission_ep", Active(Do("MissionEp_GoMissionInfo", "MissionInfo_GoEp")));
		Assert.Contains("custom_mission", Active(Do("MissionEp_GoCustomMission")));
		Assert.Contains("mission_ep", Active(Do("escape")));
		Assert.Contains("mission_ep", Active(Do("MissionEp_GoCustomMission", "CustomMission_GoMissionEp")));
		Do("escape");

		// Escape on the bare menu asks to quit and shows the banner. A second escape dismisses the
		// popup and hides the banner; only "ok" on the popup requests quit.
		Assert.Contains("wait=Exit popups=[Quit the game?]", Do("escape"));
		Assert.True(Scenes.menu.bannerView.visible);
		Assert.Contains("wait=None popups=[]", Do("escape"));
		Assert.False(Scenes.menu.bannerView.visible);
		Do("escape", "close");
		Assert.False(Engine.quitRequested);
		Do("escape", "ok");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void FirstCampChoiceStartsThatCampsTutorialLaterOnesOnlyClose()
	{
		string s = Start();
		Assert.Contains("campChoice", Active(s));
		// On the first run the camp choice has no close button, and escape opens the quit popup
		// instead of closing it.
		Assert.False(TagMgr.CampChoice.closeBtn.activeSelf);
		Assert.Contains("popups=[Quit the game?]", Do("escape"));
		// "close" dismisses the quit popup; the first camp pick starts a tutorial scene.
		s = Do("close", "camp 2");
		Assert.Contains("scene=TutorialAScene active=touchScreen,tutorial", s);
		Assert.True(MainUIMgr.isTutorial);

		// Back in the menu, the choice can be reopened and now has a close button; a pick here
		// only closes it.
		s = Do("TouchScreen_GameStar", "InGame_GoLanding", "Pause_MainMenu", "Main_GoCampChoice");
		Assert.Contains("campChoice", Active(s));
		Assert.True(TagMgr.CampChoice.closeBtn.activeSelf);
		s = Do("camp 1");
		Assert.Contains("scene=MenuScene", s);
		Assert.DoesNotContain("campChoice", Active(s));
		Assert.Equal(1, User.userGroup);
		Assert.DoesNotContain("campChoice", Active(Do("Main_GoCampChoice", "escape")));
		Start(keepData: true);
		Assert.Equal(1, User.userGroup);
		// After the restart, choice_camp_pop is 2, not the 1 the first test's own dismissal relied
		// on.
		Assert.Equal(2, TableMgr.choice_camp_pop);
	}

	[Fact]
	public void CarouselStepsThroughOwnedFightersAndTheShownOneFlies()
	{
		Start();
		// O marks an owned fighter, so 0, 2 and 4 are owned. Right steps 0, 2, 4 and wraps to 0;
		// Left wraps back to 4.
		User.userAirplaneIdx = "OXOXOX";
		TableMgr.SaveForEncrypt(true);
		Start(keepData: true);
		Assert.Equal(0, MainPivot.idx);
		Do("Main_Right", "Main_Right");
		Assert.Equal(4, MainPivot.idx);
		Do("Main_Right");
		Assert.Equal(0, MainPivot.idx);
		Do("Main_Left");
		Assert.Equal(4, MainPivot.idx);
		Mission();
		// The fighter last shown on the carousel is the one flown: index 4 with 180 hp.
		Assert.Equal(4, Plane.tableIndex);
		Assert.Equal(180, Plane.hp);
	}

	[Fact]
	public void GoldBuysMOnlineOfflineAndNotBeyondTheGold()
	{
		Start();
		User.userGold = 300;
		string s = Do("Main_GoCoin", "store 1", "GetMMoney");
		// 300 gold in store 1 becomes 50 gold and 30 M, so that pack costs 250 gold.
		Assert.Contains("gold=50 m=30 bp=0 wait=MMoney popups=[Purchase complete.]", s);
		Assert.Contains("\"userM\":30", Cloud);
		Assert.Contains("wait=None popups=[]", Do("close"));
		// With 50 gold left the exchange is refused and both balances stay unchanged.
		Assert.Contains("gold=50 m=30 bp=0 wait=None popups=[Not enough gold for this exchange.]", Do("GetMMoney"));

		User.userGold = 200;
		// Offline, store 0 turns 200 gold into 100 gold and 40 M (100 gold for 10 M), and this is
		// kept across an offline restart.
		Do("close", "offline", "store 0", "GetMMoney");
		Start(keepData: true, offline: true);
		Assert.Contains("gold=100 m=40 ", Program.State());
	}

	[Fact]
	public void FightersSellForGoldOrMOnceAndNotBeyondTheMoney()
	{
		Start();
		User.UpdateUser(0, 10, 200);
		Assert.Contains("popups=[Not enough gold.]", Do("Main_GoStore", "store 0", "AirplaneBuy"));
		User.userGold = 400;
		// The earlier refusal stays in the popup list. 400 gold minus 300 leaves 100, and store 0
		// grants fighter index 1 (OOXXXX).
		Assert.Contains("gold=100 m=10 bp=0 wait=Airplane popups=[Not enough gold.|The fighter is yours.]", Do("AirplaneBuy"));
		Assert.Equal("OOXXXX", User.userAirplaneIdx);
		Assert.Contains("\"userAirplaneIdx\":\"OOXXXX\"", Cloud);
		// Buying an owned fighter again changes nothing and shows no popup.
		Assert.Contains("gold=100 m=10 bp=0 wait=None popups=[]", Do("close", "close", "AirplaneBuy"));
		Assert.Contains("popups=[Not enough M.]", Do("store 2", "AirplaneBuy"));
		User.userM = 60;
		// Store 2 costs 50 M (60 to 10) and grants index 3. The carousel from 0 then steps 1, 3.
		Assert.Contains("m=10 ", Do("close", "AirplaneBuy"));
		Assert.Equal("OOXOXX", User.userAirplaneIdx);
		Do("close", "Store_GoMain", "Main_Right", "Main_Right");
		Assert.Equal(3, MainPivot.idx);
	}

	[Fact]
	public void PurchasedGoldIsGrantedAndLargerPacksRemoveAds()
	{
		Start();
		Do("Main_GoCash", "store 1");
		Scenes.menu.GetGold();
		// Store 1 grants 300 gold and keeps ads; store 2 grants 600 (300 to 900) and sets
		// userFreeAD, even offline.
		Assert.Contains("gold=300 m=0 bp=0 wait=Gold popups=[Purchase complete.]", Do("show"));
		Assert.Equal(0, User.userFreeAD);
		Do("close", "offline", "store 2");
		Scenes.menu.GetGold();
		Assert.Contains("gold=900 m=0 bp=0 wait=Gold popups=[Purchase complete.]", Do("show"));
		Assert.Equal(1, User.userFreeAD);
	}

	[Fact]
	public void RankingTabsLoadOnlineAndSayOffline()
	{
		Start();
		// Online, each rank tab shows without its loading object still active.
		Assert.DoesNotContain("allRankLoading", Active(Do("Main_GoRank")));
		Assert.DoesNotContain("nationRankLoading", Active(Do("Rank_GoNationRank")));
		string s = Do("Rank_GoNationMyRank");
		Assert.Contains("nationMyRank", Active(s));
		Assert.DoesNotContain("nationMyRankLoading", Active(s));
		s = Do("offline", "Rank_GoAllRank");
		Assert.Contains("allRank", Active(s));
		// Offline, each tab opens but shows the network popup.
		Assert.Contains("popups=[No network connection. Please try again later.]", s);
		Assert.Contains("No network", Do("close", "Rank_GoNationRank"));
		Assert.Contains("No network", Do("close", "Rank_GoNationMyRank"));
	}

	[Fact]
	public void MissionsCustomMissionsAndTheTutorialStartTheirScenes()
	{
		Start();
		// With mission 3 selected the start keeps the menu; mission 1 enters GameScene and clears
		// Scenes.menu.
		Assert.Contains("scene=MenuScene", Do("Main_GoMissionEp", "mission 3", "MissionEp_GoMissionInfo", "MissionInfo_StartMission"));
		Assert.Contains("scene=GameScene active=touchScreen,", Do("mission 1", "MissionInfo_StartMission"));
		Assert.Null(Scenes.menu);
		Assert.False(CustomOnClick.isCustomMission);

		Start();
		Do("Main_GoMissionEp", "MissionEp_GoCustomMission");
		Assert.Contains("scene=GameScene", Do("custom"));
		Assert.True(CustomOnClick.isCustomMission);

		Start();
		User.userGroup = 1;
		// With userGroup 1 the tutorial button opens TutorialCScene, whereas camp 2 chosen on
		// first run opened TutorialAScene.
		Assert.Contains("scene=TutorialCScene active=touchScreen,tutorial", Do("Statr_GameScene_Tutorial"));
		Assert.True(MainUIMgr.isTutorial);
	}

	[Fact]
	public void SharingAsksThenSendsTheShareIntent()
	{
		Start();
		// Pressing share twice still shows a single popup.
		Assert.Contains("wait=Share popups=[Tell your friends about the game?]", Do("GoShare", "GoShare"));
		Assert.Contains("wait=None popups=[]", Do("ok"));
		// The intent is logged to Out with the game title and the store URL as its text.
		Assert.Contains("startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND) putExtra(android.content.Intent.EXTRA_TEXT, " +
			"Air Battle: World War\n" + User.playGoogleURL + ") setType(text/plain)", Out);
	}

	[Fact]
	public void LinksOpenTheirPagesAndTheUpdateNoticeOpensTheStore()
	{
		Start();
		Do("GoFacebook", "Main_GoCallHome", "Main_GoCallMarket");
		Assert.Contains("OpenURL https://www.facebook.com/YOUR_FACEBOOK_PAGE", Out);
		Assert.Contains("OpenURL " + TagMgr.pushAndroid.developerSiteURL, Out);
		Assert.Contains("OpenURL " + TagMgr.pushAndroid.marketURL, Out);
		Assert.Contains("wait=GoogleUpdate popups=[A new version is out. Please update the game.]", Do("GoPleaseUpdateNewVersion"));
		Assert.Contains("wait=None popups=[]", Do("ok"));
		Assert.Contains("OpenURL " + User.playGoogleURL, Out);
		User.isNewVersion = true;
		// While isNewVersion is set, returning to the menu shows the update notice.
		Assert.Contains("PleaseUpdateNewVersion", Active(Do("Main_GoStore", "Store_GoMain")));
	}

	[Fact]
	public void RewardedVideoGivesFreeGold()
	{
		string s = Start();
		Assert.Contains("bannerViewObj", Active(s));
		// A shown rewarded video grants 1 gold and writes it to the cloud file.
		Assert.Contains("gold=1 m=0 bp=0 wait=Gold popups=[Purchase complete.]", Do("UnityAdShow"));
		Assert.Contains("\"userGold\":1", Cloud);
		Assert.Contains("wait=None", Do("close"));
	}
}

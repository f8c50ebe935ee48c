/*
 * xUnit tests that drive the game through the static helpers of Play. Each test sets up a scene
 * with Start and Mission, or with Game, then passes named commands to Do and checks the state text
 * it returns, the text Active picks out of it, and the console text in Out. Between steps the
 * tests also set game statics directly, such as Plane.bombCnt, User.userGroup and
 * MainUIMgr.isTutorial, to reach cases that buttons alone would not reach quickly.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
	[Fact]
	public void TouchScreenStartsTheFlight()
	{
		Start();
		Mission();
		string s = Do("frames 10");
		Assert.Contains("active=touchScreen,", s);
		Assert.Contains("hp=100 bomb=7 missile=10 dummy=3 speed=20 time=180", s);
		Assert.Null(TagMgr.LoadingMgr);
		// The clock has dropped from 180 to 179 by this point, so the flight timer runs only after
		// TouchScreen_GameStar.
		s = Do("TouchScreen_GameStar", "frames 29");
		Assert.Contains("inGame", Active(s));
		Assert.Contains("time=179", s);
		Assert.True(Plane.gunAim.activeSelf);
		Assert.Equal(20f, Plane.transform.localPosition.z, 3);
		Assert.Contains("AudioSource plays once effect15", Out);
	}

	[Fact]
	public void PauseIsRefusedWhereItMustBeAndResumes()
	{
		Start();
		Mission();
		// A pause before the flight starts is refused, so timeScale stays 1.
		Assert.Contains("timeScale=1", Do("InGame_Pause"));
		// Pausing while the booster is held must also release it, which the isBoosterUp check
		// below confirms.
		string s = Do("TouchScreen_GameStar", "InGame_BoosterUpPress", "InGame_Pause");
		Assert.Contains("S_M_G,pause", s);
		Assert.Contains("timeScale=0 hp=100 bomb=7 missile=10 dummy=3 speed=20", s);
		Assert.False(Plane.isBoosterUp);
		Assert.Contains("timeScale=1", Do("Pause_InGame"));
		// Escape toggles the pause, and going to the background pauses the game.
		Assert.Contains("timeScale=0", Do("escape"));
		Assert.Contains("timeScale=1", Do("escape"));
		Assert.Contains("timeScale=0", Do("background"));
		// After Pause_InGame and "ad 0", going to the background leaves timeScale at 1.
		Do("Pause_InGame", "ad 0");
		Assert.Contains("timeScale=1", Do("background"));

		// Both the gyro re-setting panel and the coin shop must block a second pause while they
		// are open. The closing command of each case runs the next step.
		foreach (var (open, close) in new[] { ("Pause_GyroReSetting", "ReGyroSetting"), ("Pause_GoCoin", "escape") })
		{
			Assert.DoesNotContain("pause", Active(Do("InGame_Pause", open, "InGame_Pause")));
			s = Do(close);
		}
		// s holds the text left by the last case, where escape closes the coin shop, and the pause
		// panel must be back.
		Assert.Contains("pause", Active(s));
		// Once the landing has begun, a pause is refused.
		Assert.DoesNotContain("pause", Active(Do("Pause_InGame", "InGame_GoLanding", "InGame_Pause")));
	}

	[Fact]
	public void WeaponButtonsFireAndShowWhenEmpty()
	{
		Game();
		Do("InGame_GunPress");
		Assert.True(Plane.isGun);
		Assert.Equal("btn_gun_press", TagMgr.BtnGun.GetComponent<UISprite>().spriteName);
		Do("InGame_GunRelease");
		Assert.False(Plane.isGun);
		Assert.Equal("btn_gun", TagMgr.BtnGun.GetComponent<UISprite>().spriteName);

		// Two presses give speed 30 and two releases give 20, so a repeated press or release does
		// not change the speed again.
		Assert.Contains("speed=30", Do("InGame_BoosterUpPress", "InGame_BoosterUpPress"));
		Assert.Contains("speed=20", Do("InGame_BoosterUpRelease", "InGame_BoosterUpRelease"));

		// One press and two releases take bomb from 7 to 6, so the extra release fires nothing.
		Assert.Contains("bomb=6", Do("InGame_BombPress", "InGame_BombRelease", "InGame_BombRelease"));
		Assert.Equal("6", TagMgr.BtnBomb.GetComponent<UILabel>().text);
		Plane.bombCnt = 0;
		Assert.Contains("Bomb_empty_text", Active(Do("InGame_BombPress", "InGame_BombRelease")));

		// Holding the missile button across 31 frames and then releasing spends two missiles, 10
		// to 8.
		Assert.Contains("missile=8", Do("InGame_MissilePress", "frames 31", "InGame_MissileRelease", "frames 60"));
		Assert.Equal("8", TagMgr.BtnMissile.GetComponent<UILabel>().text);
		Plane.missileCnt = 0;
		Assert.Contains("rocket_empty_text", Active(Do("InGame_MissilePress")));

		// The second dummy release comes at once, so it is refused with refresh_empty_text and the
		// count stops at 2. After 150 frames a release works again and the count drops to 1.
		string s = Do("InGame_DummyRelease", "InGame_DummyRelease");
		Assert.Contains("dummy=2", s);
		Assert.Contains("refresh_empty_text", Active(s));
		Assert.Contains("dummy=1", Do("frames 150", "InGame_DummyRelease"));
		Assert.Equal("1", TagMgr.BtnDummy.GetComponent<UILabel>().text);
	}

	[Fact]
	public void LandingShowsTheResultAndRestartsThreeWays()
	{
		Game();
		string s = Do("InGame_GoLanding");
		Assert.Contains("S_M_G,landing", s);
		Assert.Contains("timeScale=0", s);
		Assert.True(TagMgr.Landing.failure.activeSelf);
		Assert.Contains("HandleInterstitialClosing event received", Out);
		Assert.Contains("scene=GameScene active=touchScreen,", Do("Landing_ReStart"));
		Assert.Contains("timeScale=1", Program.State());

		// With isComplete set, a landing first shows inGame_touchMe and opens the landing panel
		// only on InGame_TouchMe.
		Landing.isComplete = true;
		User.userFreeAD = 1;
		s = Do("TouchScreen_GameStar", "InGame_GoLanding");
		Assert.Contains("inGame_touchMe", Active(s));
		Assert.DoesNotContain("landing", Active(s));
		Assert.Contains("landing", Active(Do("InGame_TouchMe")));
		Assert.True(TagMgr.Landing.success.activeSelf);
		// Out must hold exactly one interstitial-closing line, so with userFreeAD set this landing
		// adds none.
		Assert.Single(Out.Split("HandleInterstitialClosing event received").Skip(1));

		// The tutorial restart leads to TutorialAScene when userGroup is 2.
		MainUIMgr.isTutorial = true;
		User.userGroup = 2;
		Assert.Contains("scene=TutorialAScene", Do("Landing_ReStart"));
		MainUIMgr.isTutorial = false;
		// Outside the tutorial, choice_camp_pop of 1 sends the restart to MenuScene.
		TableMgr.choice_camp_pop = 1;
		Assert.Contains("scene=MenuScene", Do("Landing_ReStart"));
	}

	[Fact]
	public void PauseLeadsBackToTheMenuOrTheMissionSelect()
	{
		Game();
		MainUIMgr.isTutorial = true;
		// Leaving through Pause_SelectMission opens the mission info in MenuScene and clears
		// isTutorial.
		string s = Do("InGame_Pause", "Pause_SelectMission");
		Assert.Contains("scene=MenuScene active=mission,mission_info", s);
		Assert.False(MainUIMgr.isTutorial);
		s = Do("MissionInfo_StartMission", "TouchScreen_GameStar", "InGame_Pause", "Pause_MainMenu");
		Assert.Contains("scene=MenuScene active=main", s);
		Assert.Equal(MainUIMgr.STATE.Main, MainUIMgr.state);

		User.userGroup = 1;
		// In TutorialCScene the first pause is refused (timeScale 1). It is accepted only after
		// the tutorial panel is dismissed.
		s = Do("Statr_GameScene_Tutorial", "TouchScreen_GameStar", "InGame_Pause");
		Assert.Contains("scene=TutorialCScene", s);
		Assert.Contains("timeScale=1", s);
		Assert.Contains("timeScale=0", Do("tutorial", "InGame_Pause"));
		Assert.Contains("scene=MenuScene active=main", Do("Pause_MainMenu"));
		Assert.False(MainUIMgr.isTutorial);
	}

	[Fact]
	public void GyroReSettingTakesTheTiltAsLevel()
	{
		Game();
		// A tilt of 0.5 on x moves the plane right. After ReGyroSetting that tilt counts as level,
		// so x stays where it was.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Do("frames 30");
		Assert.True(Plane.transform.localPosition.x > 0);
		string s = Do("InGame_Pause", "Pause_GyroReSetting");
		Assert.Contains("gyroSetting", Active(s));
		Assert.DoesNotContain("pause", Active(s));
		float x = Plane.transform.localPosition.x;
		s = Do("ReGyroSetting", "frames 30");
		Assert.DoesNotContain("gyroSetting", Active(s));
		Assert.Contains("timeScale=1", s);
		Assert.Equal(x, Plane.transform.localPosition.x);
	}

	[Fact]
	public void PauseShopPanelsAndExchange()
	{
		Game();
		Assert.Contains("UIGrid_M", Active(Do("InGame_Pause", "Pause_GoCoin")));
		Assert.Contains("pause", Active(Do("CoinCash_GoPause")));
		Assert.Contains("UIGrid_G", Active(Do("Pause_GoCash")));
		User.userGold = 300;
		// Starting from 300 gold, store 1 ends at gold 50 and M 30, so that purchase spent 250
		// gold.
		Assert.Contains("gold=50 m=30 bp=0 wait=MMoney popups=[Purchase complete.]", Do("store 1", "GetMMoney"));
		Do("close", "store 2");
		// GetGold on store 2 raises gold from 50 to 650, a gain of 600.
		Scenes.game.GetGold();
		Assert.Contains("gold=650 m=30 bp=0 wait=Gold popups=[Purchase complete.]", Do("show"));
		Assert.Contains("pause", Active(Do("close", "escape")));
		Assert.DoesNotContain("store_02", Active(Do("Pause_InGame", "InGame_GoLanding", "Pause_GoCoin", "Pause_GoCash")));
	}

	[Fact]
	public void PauseShopItemsCostGoldOrMAndTakeEffect()
	{
		Game();
		Do("InGame_Pause");
		// Judging by the state text, the last argument sets gold and the middle one sets M. 40
		// gold and 0 M is too little for item 0 or item 1.
		User.UpdateUser(0, 0, 40);
		Assert.Contains("popups=[Not enough gold.]", Do("item 0", "Pause_ItemGet"));
		Assert.Contains("popups=[Not enough M.]", Do("close", "item 1", "Pause_ItemGet"));
		User.UpdateUser(0, 100, 1000);
		Plane.bombCnt = 1;
		Plane.missileCnt = 9;
		// Item 0 costs 50 gold (1000 to 950) and raises bomb from 1 to 3, leaving missile at 9. It
		// also adds one child under w1_plane_dy_smoke02.
		Assert.Contains("gold=950 m=100 bp=0 wait=InGame popups=[Purchase complete.] timeScale=0 hp=100 bomb=3 missile=9", Do("close", "item 0", "Pause_ItemGet"));
		Assert.Contains("wait=None", Do("close"));
		Assert.NotNull(Plane.w1_plane_dy_smoke02.Cast<Transform>().Single());
		// Item 1 costs 5 M (100 to 95) and fills bomb and missile to 7 and 10.
		Assert.Contains("m=95 bp=0 wait=InGame popups=[Purchase complete.] timeScale=0 hp=100 bomb=7 missile=10", Do("item 1", "Pause_ItemGet"));

		Plane.hp = 10;
		// Item 2 repairs hp from 10 to 50, so the HP bar fill is 50/100 = 0.5.
		Assert.Contains("hp=50", Do("close", "item 2", "Pause_ItemGet"));
		Assert.Equal(0.5f, TagMgr.AirPlaneHP.GetComponent<UISprite>().fillAmount);
		// Buying item 2 again leaves hp at 50. Item 3 restores full hp, and item 2 then cannot
		// lower it.
		Assert.Contains("hp=50", Do("close", "item 2", "Pause_ItemGet"));
		Assert.Contains("hp=100", Do("close", "item 3", "Pause_ItemGet"));
		Assert.Contains("hp=100", Do("close", "item 2", "Pause_ItemGet"));

		// Item 5 lifts the clock to just under 210.
		Assert.Contains("time=209.97", Do("close", "item 5", "Pause_ItemGet"));
		Do("close", "item 4", "Pause_ItemGet", "close", "Pause_InGame");
		Assert.Contains("(Clone)", Plane.transform.Cast<Transform>().Last().gameObject.name);
		// The clone that item 4 added is gone after 160 frames, and no ad-item flag is left set.
		Do("frames 160");
		Assert.DoesNotContain("(Clone)", Plane.transform.Cast<Transform>().Last().gameObject.name);
		Assert.False(Plane.isAdhp || Plane.isAdShild || Plane.isAdTime || Plane.isAdReload);

		// With the store file deleted, item 3 still reports a completed purchase and full hp, and
		// the game runs on at timeScale 1.
		File.Delete(Path.Combine(DataDir, "app42.json"));
		Plane.hp = 10;
		Assert.Contains("wait=InGame popups=[Purchase complete.] timeScale=1 hp=100", Do("item 3", "Pause_ItemGet"));
		Assert.Contains("wait=None popups=[]", Do("close"));
	}

	[Fact]
	public void AdRewardItemIsOfferedOnlyWithAVideoAndGivenOnce()
	{
		Game();
		// AdColony with no zones: "ad 2" offers no advertise button and keeps the index at -1.
		AdColony.Configure("1.0", "none");
		Assert.DoesNotContain("advertise", Active(Do("ad 2")));
		Assert.Equal(-1, GameUIMgr.addItemConsumableInofIdx);
		AdColony.Configure("1.0", "none", Scenes.game.zoneString);
		Plane.hp = 10;
		Assert.Contains("advertise", Active(Do("ad 3")));
		string s = Do("ShowAd");
		Assert.Contains("popups=[Repairs the fighter to full HP.] timeScale=0", s);
		// Of the popup's four icons, only the first (the hp item) is shown.
		Assert.Equal(new[] { true, false, false, false }, Scenes.Popups()[0].GetComponent<PopupIngame>().icons.Select(i => i.activeSelf));
		s = Do("ok");
		Assert.Contains("itmeBtn", Active(s));
		Assert.DoesNotContain("advertise", Active(s));
		Assert.Contains("popups=[] timeScale=1 hp=100", s);
		Assert.True(Plane.isAdhp);
		Assert.Equal(-1, GameUIMgr.addItemConsumableInofIdx);

		s = Do("ad 5", "GoogleAdShowVideo");
		Assert.Contains("itmeBtn", Active(s));
		Assert.DoesNotContain("advertise", Active(s));
		// After the second GoogleAdShowVideo, the clock reads between 200 and 210.
		Assert.Contains("time=2", Do("GoogleAdShowVideo"));
		Assert.InRange(TagMgr.SpotCtl.LimitedTime, 200, 210);
		Assert.True(Plane.isAdTime);
	}

	[Fact]
	public void DropTextNpcHpBarsAndCameraDepth()
	{
		Game();
		Scenes.game.CreateDropItemText("Gold +10");
		Assert.Equal("Gold +10", Scenes.game.Anchor.Cast<Transform>().Last().GetComponent<UILabel>().text);
		GameObject bar = Scenes.game.CreateNpcHpBar(false);
		// The new hp bar is parented under npcHP, and the clone keeps its prefab name with
		// "(Clone)".
		Assert.Same(Scenes.game.npcHP.transform, bar.transform.parent);
		Assert.Equal("npcHpRedBar(Clone)", bar.name);
		Scenes.game.SetCamDepth(3);
		Assert.Equal(3f, Scenes.game.camera.depth);
		Scenes.game.ActiveGameText();
		Assert.True(Scenes.game.GameText.activeSelf);
	}
}

/*
 * Runs the lobby menu scene: it switches which menu panels are visible, handles store purchases,
 * fetches rankings, creates the player's App42 account on first run, and manages the AdMob banner,
 * AdColony rewarded video and the Android back key. Button handlers start App42 requests by
 * storing a fresh response object in a field. LateUpdate polls every stored response each frame,
 * acts once a success or failure code arrives, and clears the field. Purchases change the user
 * through Constant.Instance, push a wait popup, write the user document, and end in BuyResult,
 * which saves locally, pops the wait popup and shows a result. Start must build the ServiceAPI
 * before any request, then runs the Loading coroutine that opens the panel named by the static
 * state.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using System;

using AssemblyCSharp;

/* App42 Start */
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.email;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.session;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.profile;
using com.shephertz.app42.paas.sdk.csharp.photo;
/* App42 End */

//Google Mobiel Ad
using GoogleMobileAds.Api;

/// <summary>
/// Registers itself as TagMgr.MainUIMgr in Start so other lobby components can call its panel and
/// purchase methods.
/// </summary>
public class MainUIMgr : MonoBehaviour {

	/// <summary>
	/// Names the panel that Loading opens when the lobby scene starts. It is kept in a static
	/// field, so a value set before leaving for a game scene is still there on return.
	/// </summary>
	public enum STATE{
		Main,
		MissionInfo,
		MissionEp,
		Custom
	};
	public GameObject main;
	public GameObject PleaseUpdateNewVersion;
	
	public GameObject mission;
	public GameObject mission_info;
	public GameObject mission_ep;
	
	public GameObject custom_mission;
	
	public GameObject store_01;
	public GameObject store_02;
	public GameObject UIGrid_G;
	public GameObject UIGrid_M;
	public GameObject option;
	public GameObject Profile;
	public GameObject Rank;
	public GameObject allRank;
	public GameObject nationRank;
	public GameObject nationMyRank;
	
	public GameObject allRankLoading;
	public GameObject nationRankLoading;
	public GameObject nationMyRankLoading;
	public GameObject campChoice;
	public GameObject choice_camp_pop;
	
	public GameObject SMGO;
	
	public GameObject _Popup;
	public GameObject _WaitPopup;
	/// <summary>
	/// Each CreateWaitPopup pushes one object here and each BuyResult pops one, so they must stay
	/// paired one to one.
	/// </summary>
	[System.NonSerialized]
	public System.Collections.Stack waitPopup = new System.Collections.Stack();
	
	private GameObject exitPopup;
	
	/// <summary>
	/// Statr_GameScene_Tutorial sets this to true just before loading another level. Being static,
	/// the value is still readable after the scene change.
	/// </summary>
	[System.NonSerialized]
	public static bool isTutorial = false;
	
	//test
	public GameObject UIRoot3D;
	
	public GameObject mainpivot;
	public GameObject w1_b_lobbybackground;
	
	public GameObject storepivot;
	public GameObject w1_b_shopbackground;
	
	public Transform Anchor;
	
	public UITexture userImgTexture;
	public UISprite userImgSprite;
	
	/* In app billing Start */
	public GameObject GoogleIABEventListener;

	/// <summary>
	/// Returns the Google Play Games avatar only while the local user is authenticated, otherwise
	/// null, so callers must handle a null texture.
	/// </summary>
	public Texture2D GetImageUser()
	{
		if(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			return GooglePlayGames.PlayGamesPlatform.Instance.localUser.image;
		}
		else
		{
			return null;
		}
	}

	/* In app billing End   */
	
	/* Ad Start */
	public GameObject StoreKitEventListener;

	/// <summary>
	/// Created and hidden in Start and shown only with the exit popup. It is destroyed and set to
	/// null before any scene change, which is why every use checks for null.
	/// </summary>
	public BannerView bannerView = null;
	
	/// <summary>
	/// LateUpdate enables this object only while an AdColony V4VC ad is available in zoneString.
	/// </summary>
	public GameObject bannerViewObj;
	
	// handlers for banner
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	/* Ad End */

	
	/* AdColony Start */  
	public string appVersion = "1.0";
	public string appId = string.Empty;
		
	public string zoneString = string.Empty;

	/// <summary>
	/// Both branches are empty, so pausing and resuming change nothing here.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus){
		}else{
		}
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus){
		}else{
		}
	}	
	
	/// <summary>
	/// Runs before Start, so AdColony is configured and its callbacks are set before UnityAdShow or
	/// the LateUpdate availability check can query zoneString.
	/// </summary>
	void Awake()
	{
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_ZONE_ID";
		string[] zones = new string[1];
		zones[0] = zoneString;
		// Configures AdColony with one zone, zoneString, which is the same zone later passed to
		// IsV4VCAvailable and ShowV4VC.
		AdColony.Configure(appVersion, appId, zones);
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
	}

	/// <summary>
	/// Has an empty body, so finishing a video has no effect beyond the V4VC result callback.
	/// </summary>
	public void OnVideoFinished(bool ad_shown) {

	}

	/// <summary>
	/// Grants the reward after a successful V4VC video. The name and amount arguments are not read,
	/// so the grant is always 1 gold and 0 M; for example, 10 gold becomes 11.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount) {
		if (success) {
			int addUserGold = 1;
			int addUserM = 0;
			
			Constant.Instance.UpdateUser (Constant.Instance.userBP, Constant.Instance.userM + addUserM, Constant.Instance.userGold + addUserGold);		
			
			// The wait popup pushed here is popped in BuyResult once the callBackInsert poll in
			// LateUpdate sees a final status. Because the state is Gold, BuyResult then shows
			// popup 20.
			CreateWaitPopup();
			WaitPopup.state = WaitPopup.STATE.Gold;
			storageService = sp.BuildStorageService();
			storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());			
		}
	}

	/* App42 Start */
	private ServiceAPI sp;
	private StorageService storageService;
	/// <summary>
	/// All purchase writes share this one slot. A new purchase replaces any response still pending,
	/// and LateUpdate completes only the latest one.
	/// </summary>
	private StorageResponseInsert callBackInsert = null;
	/* App42 End */
	/* AdColony End */
	
	bool createError = false;
	
	/// <summary>
	/// These three responses form the account-creation chain that LateUpdate drives: find the user
	/// document, then create the user if it is not found, then insert the user document.
	/// </summary>
	private UserService userService;
	private UserResponseCreate callBackCreate = null;
	private StorageResponseInsert callBackInsertCreate = null;
	private StorageResponseFindDocumentKeyValue callBackFindDocumentByKeyValue = null;		

	/// <summary>
	/// Each ranking view sends two requests, a storage lookup and a score-board rank query. Each
	/// pair has its own response fields and a counter declared further down.
	/// </summary>
	private ScoreBoardService scoreBoardService;
	private ScoreBoardResponseMyRank callBackMyRank = null;
	private StorageResponseRankAll callBackAllRank = null;
	private ScoreBoardResponseNationMyRank callBackNationMyRank = null;
	private StorageResponseNationRank callBackNationRank = null;
	private ScoreBoardResponseContryMyRank callBackContryMyRank = null;
	private StorageResponseContryRank callBackContryRank = null;

	/// <summary>
	/// Plays a rewarded video only when the zone has one ready. Because reward_guarantee is false,
	/// the ShowV4VC branch is the one taken.
	/// </summary>
	public void UnityAdShow() {
		if(AdColony.IsV4VCAvailable(zoneString))
		{
			//---NOTE: WebPlayer v4vc ads are not initiated with the play call, but with the showV4VC call.
			bool reward_guarantee = false;		//ad play guarantee
			bool user_options = false;
			if(reward_guarantee)
				AdColony.OfferV4VC(user_options, zoneString);
			else
				AdColony.ShowV4VC (user_options, zoneString);
		}
		else
			Debug.Log("V4VC Ad Not Available"); 
	}

	/// <summary>
	/// The order matters here. The ServiceAPI must exist before LateUpdate's first frame issues
	/// requests, and the tables must be loaded before Loading reads TableMgr.choice_camp_pop.
	/// </summary>
	void Start () {

		sp = new ServiceAPI(Constant.Instance.apiKey, Constant.Instance.secretKey);
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Caps the lobby at 30 frames per second. The screen is kept awake while this scene runs.
		Application.targetFrameRate = 30;
		TagMgr.MainUIMgr = this;
		
		TableMgr.LoadAll();
		
		// setting for Banner 
			bannerView = new BannerView(Constant.Instance.GOOGLE_AD_ID_AD, AdSize.SmartBanner, AdPosition.Bottom);
			
			// Register for ad events.
			bannerView.AdLoaded += HandleAdLoaded;
			bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			bannerView.AdOpened += HandleAdOpened;
			bannerView.AdClosing += HandleAdClosing;
			bannerView.AdClosed += HandleAdClosed;
			bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);
				
		bannerView.Hide();

		// Google Mobile Ad(Banner) End
		
		StartCoroutine(Loading());
	}

	/// <summary>
	/// Static, so it survives scene loads. It is written by SetState and by the mission navigation
	/// methods.
	/// </summary>
	public static STATE state;
	
	public static void SetState(STATE s)
	{
		state = s;
	}
		
	/// <summary>
	/// Instantiates the popup prefab under Anchor and resets its local position, rotation and
	/// scale, so it sits centered at unit scale whatever the prefab's transform was.
	/// </summary>
	public GameObject CreatePopup(int popupidx)
	{
		GameObject popupObject = (GameObject)GameObject.Instantiate (_Popup);
		popupObject.transform.parent = Anchor;
		popupObject.transform.localPosition = Vector3.zero;
		popupObject.transform.localRotation = Quaternion.identity;
		popupObject.transform.localScale = Vector3.one;
		// While the exit popup state is active, the new panel gets depth 1000 so it draws above
		// the other UI panels.
		if(WaitPopup.state == WaitPopup.STATE.Exit)
		{
			popupObject.GetComponent<UIPanel>().depth = 1000;
		}
		
		Popup popup = popupObject.GetComponent<Popup>();
		popup.SetPopup(popupidx);
		
		// Returns the instance so callers can keep it and destroy it later, as LateUpdate does
		// with exitPopup.
		return popupObject;
	}
	
	/// <summary>
	/// Uses popup layout 0 and then replaces its text with str, so any message can be shown without
	/// a table entry.
	/// </summary>
	public GameObject CreatePopup(string str)
	{
		GameObject popupObject = (GameObject)GameObject.Instantiate (_Popup);
		popupObject.transform.parent = Anchor;
		popupObject.transform.localPosition = Vector3.zero;
		popupObject.transform.localRotation = Quaternion.identity;
		popupObject.transform.localScale = Vector3.one;
		if(WaitPopup.state == WaitPopup.STATE.Exit)
		{
			popupObject.GetComponent<UIPanel>().depth = 1000;
		}
		
		Popup popup = popupObject.GetComponent<Popup>();
		popup.SetPopup(0);
		popup.SetText(str);
		
		return popupObject;
	}
	
	/// <summary>
	/// Pushes the new instance so that BuyResult can pop and destroy it. A caller that never
	/// reaches BuyResult leaves the popup on screen.
	/// </summary>
	public void CreateWaitPopup()
	{
		GameObject waitPopupObject = (GameObject)GameObject.Instantiate (_WaitPopup);
		waitPopupObject.transform.parent = Anchor;
		waitPopupObject.transform.localPosition = Vector3.zero;
		waitPopupObject.transform.localRotation = Quaternion.identity;
		waitPopupObject.transform.localScale = Vector3.one;
		
		waitPopup.Push(waitPopupObject);
	}
	
	/// <summary>
	/// The gold amount comes from a chain of lookups: StoreCtl.selectidx picks a shop_exchange row,
	/// its ItemIndex picks an item_consumable row, and that row's Gold is added. For example, if
	/// that row holds 500 Gold, 100 gold becomes 600.
	/// </summary>
	public void GetGold()
	{
		//여기선 GoldExchange1_UnitPrice 만 사용
		int addUserGold = TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx].ItemIndex].Gold;

		CreateWaitPopup();
		WaitPopup.state = WaitPopup.STATE.Gold;
		
		Constant.Instance.UpdateUser (Constant.Instance.userBP, Constant.Instance.userM, Constant.Instance.userGold + addUserGold);
		
		// Selecting entry 2 or above also sets userFreeAD to 1. The exit-popup code in LateUpdate
		// checks this flag before it shows or hides the banner.
		if(2 <= StoreCtl.selectidx){ 

			Constant.Instance.userFreeAD = 1;
		}
		
		Constant.Instance.CheckConnect();
		
		// The local user is already updated at this point. When offline, BuyResult runs at once,
		// so the local encrypted save still records the purchase.
		if(Constant.Instance.isConnect)
		{
			storageService = sp.BuildStorageService();
			storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());			
		}
		else
		{
			BuyResult();
		}							
	}
	
	/// <summary>
	/// M-money rows sit 6 entries after the selected index in shop_exchange, so selectidx 1 reads
	/// row 7. For example, with a price of 100 and 150 gold, gold drops to 50 and M rises by the
	/// row's Mmoney.
	/// </summary>
	public void GetMMoney()
	{
		int price =  TableMgr.shop_exchange[StoreCtl.selectidx + 6].Price_Gold;
		int m = TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx + 6].ItemIndex].Mmoney;

		if(Constant.Instance.userGold >= price)
		{			
			CreateWaitPopup();
			
			WaitPopup.state = WaitPopup.STATE.MMoney;
			
			Constant.Instance.UpdateUser (Constant.Instance.userBP, Constant.Instance.userM + m, Constant.Instance.userGold - price);

			Constant.Instance.CheckConnect();
		
			if(Constant.Instance.isConnect)
			{
				storageService = sp.BuildStorageService();
				storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());			
			}
			else
			{
				BuyResult();
			}
		}
		else
		{
			// Popup 6 is shown when the gold balance is below the row's price. No wait popup is
			// pushed, so BuyResult is not involved in this case.
			CreatePopup(6);
		}
	}
	
	public void GetAirplane()
	{
		int price = 0;
		int m = 0;
		
		// The shop row maps to a fighter index, and that index is the position in the
		// userAirplaneIdx string.
		int airplaneIdx = TableMgr.shop_fighter[StoreCtl.selectidx].FighterIndex;
		
		// An 'O' at that position marks the fighter as already owned, so the method returns
		// without charging.
		if(Constant.Instance.userAirplaneIdx[airplaneIdx] == 'O')
			return;
		
		// Called once before both price branches. The isConnect flag read inside each branch comes
		// from this check.
		Constant.Instance.CheckConnect();
		
		// A positive gold price selects gold as the currency. Otherwise Price_M is charged, even
		// when it is 0.
		if(TableMgr.shop_fighter[StoreCtl.selectidx].Price_Gold > 0)
		{
		    price = TableMgr.shop_fighter[StoreCtl.selectidx].Price_Gold;
		    
			if(Constant.Instance.userGold >= price)
			{
				CreateWaitPopup();
				
				WaitPopup.state = WaitPopup.STATE.Airplane;
		        Constant.Instance.UpdateUser (Constant.Instance.userBP, Constant.Instance.userM, Constant.Instance.userGold - price);
				Constant.Instance.UdateUserAir(airplaneIdx, true);
						
				if(Constant.Instance.isConnect)
				{						
					storageService = sp.BuildStorageService();
					storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());					
				}
				else
				{
					BuyResult();
				}
			}
			else
			{				
				// Popup 3 means there is not enough gold, and popup 4 in the M branch means there
				// is not enough M. Neither case changes the user.
				CreatePopup(3);
			}			        
		}
		else
		{		    
		    m = TableMgr.shop_fighter[StoreCtl.selectidx].Price_M;
		    
			if(Constant.Instance.userM >= m)
			{
				CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.Airplane;
				
				Constant.Instance.UpdateUser (Constant.Instance.userBP, Constant.Instance.userM - m, Constant.Instance.userGold);
				Constant.Instance.UdateUserAir(airplaneIdx, true);

				if(Constant.Instance.isConnect)
				{					
					storageService = sp.BuildStorageService();
					storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());				
				}
				else
				{
					BuyResult();
				}						
			}
			else
			{				
				CreatePopup(4);
			}
		}			
	}
	
	/// <summary>
	/// Calls GetAirplane directly with no checks of its own.
	/// </summary>
	public void AirplaneBuy()
	{
		GetAirplane();
	}
	
	public void GoPleaseUpdateNewVersion()
	{
		WaitPopup.state = WaitPopup.STATE.GoogleUpdate;
		CreatePopup(18); 
	}
	
	/// <summary>
	/// Saves locally first, so the new balances are stored whether the server write succeeded or
	/// not.
	/// </summary>
	void BuyResult()
	{
		TableMgr.SaveForEncrypt (true);

		// Requires at least one wait popup on the stack; Stack.Pop throws
		// InvalidOperationException when it is empty.
		Destroy((GameObject)waitPopup.Pop());

		// WaitPopup.state is read here but not reset, so it keeps the purchase kind until other
		// code changes it.
		switch(WaitPopup.state)
		{
		case WaitPopup.STATE.Gold:
			CreatePopup(20);
			break;
		case WaitPopup.STATE.MMoney:
			CreatePopup(20);
			break;
		// Calls TagMgr.MainPivot.ReSet after an airplane purchase, before popup 5 is shown.
		case WaitPopup.STATE.Airplane:
			TagMgr.MainPivot.ReSet();
			CreatePopup(5);
			break;
		case WaitPopup.STATE.AddFreeGold:
			break;
		case WaitPopup.STATE.None:
			break;
		}
	}
	
	/// <summary>
	/// Runs every frame and does four things: updates the connection flag, handles the back key,
	/// polls all pending App42 responses, and drives first-run account creation.
	/// </summary>
	public void LateUpdate()
	{
		Constant.Instance.CheckConnect();
		
			// The banner object's visibility follows AdColony availability every frame,
			// independent of bannerView.
			if(AdColony.IsV4VCAvailable(zoneString))
			{
				if(bannerViewObj.activeSelf != true)
				{
					bannerViewObj.SetActive(true);
				}
			}
			else
			{
				if(bannerViewObj.activeSelf)
				{
					bannerViewObj.SetActive(false);
				}
			}
		
		
		// The back key acts only when no popup state is active, or when the exit popup is open.
		// The first visible panel in this chain wins, so camp choice is checked before main.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(WaitPopup.state == WaitPopup.STATE.None)
			{
				bool bActive = false;

				if (campChoice.activeSelf) {
					// While the player has no group (userGroup 0), the camp choice screen cannot
					// be closed, and Back offers the exit popup instead.
					if (Constant.Instance.userGroup == 0) {
						bActive = true;
					} else {						
						CampChoice_SetActive (false);
					}
				} else if(main.activeSelf)
				{
					bActive = true;
				}
				else if(mission.activeSelf && mission_ep.activeSelf)
				{
					MissionEp_GoMain();
				}
				else if(mission.activeSelf && mission_info.activeSelf)
				{
					MissionInfo_GoEp();
				}
				else if(custom_mission.activeSelf)
				{
					CustomMission_GoMissionEp();
				}
				else if(store_01.activeSelf)
				{
					Store_SetActive(false);
					Main_SetActive(true);
				}
				else if(store_02.activeSelf)
				{
					store_02.SetActive(false);
					Main_SetActive(true);
				}
				else if(option.activeSelf)
				{
					Option_GoMain();
				}
				else if(Profile.activeSelf && !TagMgr.Profile.InputNickName.activeSelf)
				{
					Profile_GoMain();
				}
				else if(Rank.activeSelf)
				{
					Rank_GoMain();
				}
				
				if(bActive)
				{
					if(Constant.Instance.userFreeAD == 0 && bannerView != null)
					{
						//show the banner add
						bannerView.Show();
					}
					WaitPopup.state = WaitPopup.STATE.Exit;				
					exitPopup = CreatePopup(19);
				}
			}
			else if(WaitPopup.state == WaitPopup.STATE.Exit)
			{
				Destroy(exitPopup);
				WaitPopup.state = WaitPopup.STATE.None;
				
				if(Constant.Instance.userFreeAD == 0 && bannerView != null)
				{
					//hide the banner add
					bannerView.Hide();
				}
			}
		}
		
		// Sets the user sprite from the language code every frame, so a changed userLan shows up
		// without any explicit refresh.
		userImgSprite.spriteName = Constant.Instance.userLan;
		
		// App42 Insert Protocol
		if(callBackInsert != null)
		{
			if(Constant.STATUS_SUCCESS == callBackInsert.getAttErrorCode())
			{
				callBackInsert = null;
				BuyResult();
			}
			else if(Constant.STATUS_WATEING == callBackInsert.getAttErrorCode())
			{
				
			}				
			else
			{
				// Server DB 파일 업데이트에 문제가 발생하면 로컬 파일로...
				callBackInsert = null;
				BuyResult();
			}		
		}					
		// App42 End		
		
		// Ranking Start		
		if(callBackMyRank != null)
		{
			if(Constant.STATUS_SUCCESS == callBackMyRank.getAttErrorCode() || callBackMyRank.getAttErrorCode() == 0)
			{
				callBackMyRank = null;
				isAllRankUpdate++;
				
				if(isAllRankUpdate >= 3)
				{
					allRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackMyRank.getAttErrorCode())
			{
				
			}	
			else
			{
				callBackMyRank = null;
				isAllRankUpdate++;
				
				if(isAllRankUpdate >= 3)
				{
					allRankLoading.SetActive(false);
				}
			}
		}
		
		if(callBackAllRank != null)
		{
			if(Constant.STATUS_SUCCESS == callBackAllRank.getAttErrorCode() || callBackAllRank.getAttErrorCode() == 0)
			{
				callBackAllRank = null;
				
				isAllRankUpdate++;
				
				if(isAllRankUpdate >= 3)
				{
					allRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackAllRank.getAttErrorCode())
			{
				
			}				
			else
			{
				isAllRankUpdate++;
				callBackAllRank = null;
				
				if(isAllRankUpdate >= 3)
				{
					allRankLoading.SetActive(false);
				}
			}		
		}
		
		// The per-language pair uses isNationUpdate and hides nationMyRankLoading when done.
		if(callBackContryMyRank != null)
		{
			if(Constant.STATUS_SUCCESS == callBackContryMyRank.getAttErrorCode() || callBackContryMyRank.getAttErrorCode() == 0)
			{
				callBackContryMyRank = null;
				isNationUpdate++;
				if(isNationUpdate >= 3)
				{
					nationMyRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackContryMyRank.getAttErrorCode())
			{
				
			}				
			else
			{
				callBackContryMyRank = null;
				isNationUpdate++;
				if(isNationUpdate >= 3)
				{
					nationMyRankLoading.SetActive(false);
				}
			}		
		}
		
		if(callBackContryRank != null)
		{
			if(Constant.STATUS_SUCCESS == callBackContryRank.getAttErrorCode() || callBackContryRank.getAttErrorCode() == 0)
			{
				callBackContryRank = null;
				
				isNationUpdate++;
				if(isNationUpdate >= 3)
				{
					nationMyRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackContryRank.getAttErrorCode())
			{
				
			}				
			else
			{
				isNationUpdate++;
				if(isNationUpdate >= 3)
				{
					nationMyRankLoading.SetActive(false);
				}
				callBackContryRank = null;
			}		
		}
		
		// The nation pair uses isNationRankUpdate and hides nationRankLoading. Debug builds also
		// log the raw code and result.
		if(callBackNationMyRank != null)
		{
			if(Debug.isDebugBuild){
				Debug.Log (callBackNationMyRank.getAttErrorCode());
				Debug.Log (callBackNationMyRank.getResult());
			}
			
			if(Constant.STATUS_SUCCESS == callBackNationMyRank.getAttErrorCode() || callBackNationMyRank.getAttErrorCode() == 0)
			{
				callBackNationMyRank = null;
				isNationRankUpdate++;
				if(isNationRankUpdate >= 3)
				{
					nationRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackNationMyRank.getAttErrorCode())
			{
				
			}	
			else
			{
				callBackNationMyRank = null;
				isNationRankUpdate++;
				if(isNationRankUpdate >= 3)
				{
					nationRankLoading.SetActive(false);
				}
			}
		}
		
		if(callBackNationRank != null)
		{
			if(Debug.isDebugBuild){
				Debug.Log (callBackNationRank.getAttErrorCode());
				Debug.Log (callBackNationRank.getResult());
			}
			
			if(Constant.STATUS_SUCCESS == callBackNationRank.getAttErrorCode()|| callBackNationRank.getAttErrorCode() == 0)
			{
				callBackNationRank = null;
				
				isNationRankUpdate++;
				if(isNationRankUpdate >= 3)
				{
					nationRankLoading.SetActive(false);
				}
			}
			else if(Constant.STATUS_WATEING == callBackNationRank.getAttErrorCode())
			{
				
			}				
			else
			{
				isNationRankUpdate++;
				if(isNationRankUpdate >= 3)
				{
					nationRankLoading.SetActive(false);
				}
				callBackNationRank = null;
			}		
		}
		// Ranking End	
		
		// DB 계정 만들기 Start
		// DB Create
		if(Constant.Instance.CreateDB == 0)
		{
			// Http Network
			Constant.Instance.CheckConnect();
			
			if(Constant.Instance.isConnect)
			{
				// Debug builds replace userName with the device identifier before any request uses
				// it.
				if(Debug.isDebugBuild){
					
					Constant.Instance.userName = SystemInfo.deviceUniqueIdentifier;
				}
				
				if(!createError){
					
					// Step 1. 등록
					if(callBackCreate == null && callBackInsertCreate == null && callBackFindDocumentByKeyValue == null)
					{
						storageService = sp.BuildStorageService();
                		storageService.FindDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, 
							callBackFindDocumentByKeyValue = new StorageResponseFindDocumentKeyValue());
					}
					
					// A failed create still goes on to insert the user document, just as a
					// successful one does.
					if(callBackCreate != null)
					{
						Debug.Log(callBackCreate.getAttErrorCode());
						
						if(Constant.STATUS_SUCCESS == callBackCreate.getAttErrorCode())
						{
							callBackCreate = null;
							storageService = sp.BuildStorageService();
							storageService.InsertJSONDocument(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.GetUserStr(), callBackInsertCreate = new StorageResponseInsert() );
						}
						else if(Constant.STATUS_WATEING == callBackCreate.getAttErrorCode())
						{
							
						}				
						else
						{
							callBackCreate = null;
							// 실패하시만 일단 넘어        		
			        		storageService = sp.BuildStorageService();
							storageService.InsertJSONDocument(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.GetUserStr(), callBackInsertCreate = new StorageResponseInsert() );
						}		
					}					
					
					if(callBackFindDocumentByKeyValue != null)
					{
						Debug.Log(callBackFindDocumentByKeyValue.getAttErrorCode());
												
						// Success means the user document already exists, so creation is skipped
						// and the account is marked done. Any other final code creates the user,
						// with an email built as userName followed by emailId.
						if(Constant.STATUS_SUCCESS == callBackFindDocumentByKeyValue.getAttErrorCode())
						{
							callBackFindDocumentByKeyValue = null;
							Constant.Instance.CreateDB = 1;
							TableMgr.SaveForEncrypt (true);
						}
						else if(Constant.STATUS_WATEING == callBackFindDocumentByKeyValue.getAttErrorCode())
						{
							
						}				
						else
						{
							callBackFindDocumentByKeyValue = null;
							userService = sp.BuildUserService();
							userService.CreateUser(Constant.Instance.userName, Constant.Instance.password, Constant.Instance.userName + Constant.Instance.emailId, callBackCreate = new UserResponseCreate());							
						}		
					}					
					
					// Step 2. DB 테이블에 유저 정보 추가
					if(callBackInsertCreate != null)
					{
						Debug.Log(callBackInsertCreate.getAttErrorCode());
						if(Constant.STATUS_SUCCESS == callBackInsertCreate.getAttErrorCode())
						{
							callBackInsertCreate = null;
							Constant.Instance.CreateDB = 1;
							TableMgr.SaveForEncrypt (true);
						}
						else if(Constant.STATUS_WATEING == callBackInsertCreate.getAttErrorCode())
						{
							
						}				
						else
						{
							createError = true;
						}		
					}
				}
			}
		}
		// DB 계정 만들기 End
	}
	
	/// <summary>
	/// The banner is destroyed before leaving the scene. userGroup 1 picks tutorial C and 2 picks
	/// tutorial A; any other value leaves LoadingMgr.sceneName as it was.
	/// </summary>
	public void Statr_GameScene_Tutorial()
	{
		isTutorial = true;
		
		if(bannerView != null)
		{
			bannerView.Destroy();
			bannerView = null;
		}
		
		//튜토리얼 A, C가 있기에 firstUser 로 조건 찾든지 아니면 static 변수로 지정해서 처리.
		if(Constant.Instance.userGroup == 1){			
			LoadingMgr.sceneName = LoadingMgr.SCENE_C_TUTORIAL;
		}else if(Constant.Instance.userGroup == 2){			
			LoadingMgr.sceneName = LoadingMgr.SCENE_A_TUTORIAL;
		}
		
		Application.LoadLevel ("LoadingUIScene");
	}
	
	/// <summary>
	/// Builds an Android ACTION_SEND intent carrying a plain-text message with the store URL and
	/// starts it from Unity's current activity. It does nothing while the state is Share.
	/// </summary>
	public void Share()
	{
		if(WaitPopup.state != WaitPopup.STATE.Share)
		{
			string shareMsg = "Air Battle: World War\n" + Constant.Instance.playGoogleURL;
		
			AndroidJavaClass fb_intent_class = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject fb_intent_object = new AndroidJavaObject("android.content.Intent");
		
			fb_intent_object.Call<AndroidJavaObject>
			(
				"setAction",
				fb_intent_class.GetStatic<string>("ACTION_SEND")
			);
		
			fb_intent_object.Call<AndroidJavaObject>
			(
				"putExtra",
				fb_intent_class.GetStatic<string>("EXTRA_TEXT"),
				shareMsg
			);
		
			fb_intent_object.Call<AndroidJavaObject> (
				"setType", "text/plain"
			);
		
			AndroidJavaClass player_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject fb_activity = player_class.GetStatic<AndroidJavaObject>("currentActivity");
			fb_activity.Call(
				"startActivity",
				fb_intent_object
			);
		}
	}
	
	/// <summary>
	/// Sets the Share state before showing popup 24, so a repeat call does nothing while that state
	/// is held.
	/// </summary>
	public void GoShare()
	{
		if(WaitPopup.state != WaitPopup.STATE.Share)
		{
			WaitPopup.state = WaitPopup.STATE.Share;				
			CreatePopup(24);
		}
	}
	
	/// <summary>
	/// Passes UI text entry 102 to the Android plugin's Facebook call.
	/// </summary>
	public void GoFacebook()
	{
		TagMgr.pushAndroid.CallAndroidAPIFacebookOpen (TableMgr.Text_UIGetText(102));
	}
	
	public void GoGoogle()
	{
	}
	
	/// <summary>
	/// The leftover loading manager is destroyed first, and the coroutine waits a frame because
	/// Destroy takes effect only at the end of the frame.
	/// </summary>
	IEnumerator Loading()
	{
		if(TagMgr.LoadingMgr != null)
		{
			Destroy(TagMgr.LoadingMgr.gameObject);
			TagMgr.LoadingMgr = null;
			yield return new WaitForEndOfFrame();						
		}		

		// In a debug build where the lobby was opened without an airplane manager, the menu scene
		// is requested through the loading scene.
		if(Debug.isDebugBuild){
			
			if(TagMgr.AirplaneMgr == null){
				LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
				Application.LoadLevel ("LoadingUIScene");
			}
		}
		
		/* In app billing Start */
		if(TagMgr.MyGoogleIABEventListener == null)
		{
			Instantiate(GoogleIABEventListener);
		}
		/* In app billing End   */
		
		if(TableMgr.choice_camp_pop == 1)
		{
			// 캠프선택 이벤트 팝업창
			Main_SetActive(true);
			choice_camp_pop.SetActive(true);
		}
		else
		{
			switch(state)
			{
			case STATE.Main:
				Main_SetActive(true);
				break;
			case STATE.MissionInfo:
				MissionEp_SetActive(false);
				MissionInfo_SetActive(true);
				Main_SetActive(false);
				break;
			case STATE.MissionEp:
				Main_SetActive(false);
				MissionInfo_SetActive(false);
				MissionEp_SetActive(true);
				CustomMission_SetActive(false);
				Store_SetActive(false);
				break;
			case STATE.Custom:
				CustomMission_SetActive(true);
				Main_SetActive(false);
				break;
			}

		}
		
		if (TagMgr.SoundMgr != null) {
			TagMgr.SoundMgr.PlaySoundBGMLoby ();	
		}
		// Release builds force the camp choice screen while the player has no group.
		if (!Debug.isDebugBuild && Constant.Instance.userGroup == 0) {			
			CampChoice_SetActive (true);
		}
	}
	
	/// <summary>
	/// Hides every menu panel. Coin_SetActive and Cash_SetActive call this only when given true, so
	/// the false calls made here cannot recurse.
	/// </summary>
	public void AllOff()
	{
		Main_SetActive(false);
		
		if(TagMgr.MissionInfoCtl != null)
		{
			MissionInfo_SetActive(false);
		}
		MissionEp_SetActive(false);
		
		mission.SetActive(false);
		CustomMission_SetActive(false);
		Store_SetActive(false);
		
		Coin_SetActive(false);
		Cash_SetActive(false);
		
		Option_SetActive(false);
		Profile_SetActive(false);
		Rank_SetActive(false);
		CampChoice_SetActive (false);
	}
	
	/// <summary>
	/// Turns the main panel, its pivot and its background on or off together. Showing it also shows
	/// the update prompt when a new version is flagged; hiding it never hides that prompt.
	/// </summary>
	public void Main_SetActive(bool b)
	{
		main.SetActive(b);
		
		mainpivot.SetActive(b);
		w1_b_lobbybackground.SetActive(b);
		
		if(b)
		{
			TagMgr.MSCloudCtl.SetCloudColor (true);

			if(Constant.Instance.isNewVersion){
				PleaseUpdateNewVersion.SetActive(true);
			}
		}
		
	}
	
	/// <summary>
	/// Both mission screens share the parent object mission, so turning either one off hides the
	/// parent. Navigation therefore turns the old screen off before turning the new one on.
	/// </summary>
	public void MissionInfo_SetActive(bool b)
	{
		mission.SetActive(b);
		mission_info.SetActive(b);
	}
	
	public void MissionEp_SetActive(bool b)
	{
		mission.SetActive(b);
		mission_ep.SetActive(b);
	}
	
	public void CustomMission_SetActive(bool b)
	{
		custom_mission.SetActive(b);
	}
	
	/// <summary>
	/// The store panel, its pivot and its background are toggled together. Opening the store also
	/// changes the cloud color, and the main panel sets it back when reopened.
	/// </summary>
	public void Store_SetActive(bool b)
	{
		w1_b_shopbackground.SetActive(b);
		storepivot.SetActive(b);
		store_01.SetActive(b);
		
		if(b)
		{
			TagMgr.MSCloudCtl.SetCloudColor(false);
		}
	}
	
	/// <summary>
	/// Coin and cash use the same store_02 panel. Main_GoCoin and Main_GoCash pick which grid is
	/// shown inside it.
	/// </summary>
	public void Coin_SetActive(bool b)
	{
		if(b)
		{
			AllOff();
		}
		store_02.SetActive(b);
	}
	
	public void Cash_SetActive(bool b)
	{
		if(b)
		{
			AllOff();
		}
		store_02.SetActive(b);
	}
	
	public void Option_SetActive(bool b)
	{
		if(b)
		{
			AllOff();
		}
		option.SetActive(b);
	}
	
	public void Profile_SetActive(bool b)
	{
		Profile.SetActive(b);
	}
	
	public void Rank_SetActive(bool b)
	{
		Rank.SetActive(b);
	}
	
	/// <summary>
	/// Saving 2 to prefs keeps Loading from showing the camp event popup again, since it checks for
	/// the value 1.
	/// </summary>
	public void Choice_Camp_Pop_OK()
	{
		TableMgr.choice_camp_pop = 2;
		TableMgr.SaveForPrefs();

		choice_camp_pop.SetActive(false);	
	}
	
	/// <summary>
	/// The camp choice controller gets true while the player has no group. Opening this screen also
	/// dismisses the event popup and records it as seen.
	/// </summary>
	public void CampChoice_SetActive(bool b)
	{
		campChoice.SetActive(b);
		if (TagMgr.CampChoice != null) {
			
			if (Constant.Instance.userGroup == 0)
				TagMgr.CampChoice.SetCmapChoice(true);
			else
				TagMgr.CampChoice.SetCmapChoice(false);
		}

		if ((b) && (choice_camp_pop.activeSelf != false)) {			
			TableMgr.choice_camp_pop = 2;
			TableMgr.SaveForPrefs();
			
			choice_camp_pop.SetActive(false);	
		}
	}

	public void Main_GoMissionEp()
	{
		Main_SetActive(false);
		MissionEp_SetActive(true);
	}
	
	public void Main_GoStore()
	{
		Main_SetActive(false);
		Store_SetActive(true);
	}
	
	public void Main_GoCoin()
	{
		Main_SetActive(false);
		Coin_SetActive(true);
		
		UIGrid_G.SetActive(false);
		UIGrid_M.SetActive(true);
	}
	
	public void Main_GoCash()
	{
		Main_SetActive(false);
		Cash_SetActive(true);
		
		UIGrid_G.SetActive(true);
		UIGrid_M.SetActive(false);
	}
	
	public void Main_GoOption()
	{
		Main_SetActive(false);
		Option_SetActive(true);
	}
	
	public void Main_GoProfile()
	{
		Main_SetActive(false);
		Profile_SetActive(true);
	}
	
	public void Main_GoCallHome()
	{			
		if(Debug.isDebugBuild){
			
			Debug.Log("Main_GoCallHome");
		}

		TagMgr.pushAndroid.CallAndroidAPIShopDeveloperSiteGoogle();
	}
	
	public void Main_GoCallMarket()
	{		
		TagMgr.pushAndroid.CallAndroidAPIMarketVelrovo ();
	}
	
	public void Main_GoCampChoice()
	{	
		CampChoice_SetActive (true);
	}
	
	public void Main_Left()
	{
		TagMgr.MainPivot.SetLeft();
	}
	
	public void Main_Right()
	{
		TagMgr.MainPivot.SetRight();
	}

	public void MissionEp_GoMain()
	{
		MissionEp_SetActive(false);
		Main_SetActive(true);
	}
	
	/// <summary>
	/// Recording MissionInfo makes Loading reopen the info screen after a mission returns to the
	/// lobby.
	/// </summary>
	public void MissionEp_GoMissionInfo()
	{
		state = STATE.MissionInfo;
		
		MissionEp_SetActive(false);
		MissionInfo_SetActive(true);
	}

	/// <summary>
	/// Records Custom so the lobby reopens the custom mission panel, and calls CustomCtl.Init after
	/// the panel is active.
	/// </summary>
	public void MissionEp_GoCustomMission()
	{
		state = STATE.Custom;
		
		MissionEp_SetActive(false);
		CustomMission_SetActive(true);

		TagMgr.CustomCtl.Init();
	}

	public void MissionInfo_GoEp()
	{
		MissionInfo_SetActive(false);
		MissionEp_SetActive(true);
	}
	
	/// <summary>
	/// Starts the game scene only when the selected mission's index is above -1. The banner is
	/// destroyed first, and the custom mission flag is cleared.
	/// </summary>
	public void MissionInfo_StartMission()
	{
		if (EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] > -1) {
			if (bannerView != null) {
				bannerView.Destroy ();
				bannerView = null;
			}
			
			CustomOnClick.isCustomMission = false;

			LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
			Application.LoadLevel ("LoadingUIScene");
		}
	}
		
	public void CustomMission_GoMissionEp()
	{
		CustomMission_SetActive(false);
		MissionEp_SetActive(true);
	}
	
	public void Store_GoMain()
	{
		Store_SetActive(false);
		Main_SetActive(true);
	}
	
	public void Coin_GoMain()
	{
		Coin_SetActive(false);
		Cash_SetActive(false);

		Main_SetActive(true);
	}
	
	public void Cash_GoMain()
	{
		Cash_SetActive(false);
		Coin_SetActive(false);

		Main_SetActive(true);
	}
	
	/// <summary>
	/// Saves the option settings to prefs before leaving the option panel.
	/// </summary>
	public void Option_GoMain()
	{
		TableMgr.SaveForPrefs();
		Option_SetActive(false);
		Main_SetActive(true);
	}
	
	public void Profile_GoMain()
	{
		Profile_SetActive(false);
		Main_SetActive(true);
	}
	
	/// <summary>
	/// Hides all three ranking tabs before closing Rank, so the next Main_GoRank opens with only
	/// the all-players tab visible.
	/// </summary>
	public void Rank_GoMain()
	{
		allRank.SetActive(false);
		nationRank.SetActive(false);
		nationMyRank.SetActive(false);
		
		Rank_SetActive(false);
		Main_SetActive(true);
	}	
	
	public void Rank_GoAllRank()
	{
		allRank.SetActive(true);
		nationRank.SetActive(false);
		nationMyRank.SetActive(false);
		
		
		Constant.Instance.CheckConnect();
		
		if(Constant.Instance.isConnect)
		{
			AllRank();
		}
		else
		{
			CreatePopup(23);
		}			
	}
	
	/// <summary>
	/// Each counter is 0 before its request pair is sent, 1 while it waits, and 3 once both
	/// responses are in. Nothing in this class sets them back to 0, so each pair is requested at
	/// most once per instance.
	/// </summary>
	int isAllRankUpdate = 0;
	int isNationRankUpdate = 0;
	int isNationUpdate = 0;
	
	
	/// <summary>
	/// Looks up the ranking document keyed by rankName and the user's rank on the rankName board.
	/// The LateUpdate poll finishes both.
	/// </summary>
	void AllRank()
	{
		if(isAllRankUpdate == 0)
		{
			isAllRankUpdate = 1;

			storageService = sp.BuildStorageService();
			storageService.FindDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.RANK_COLLECTION, Constant.Instance.rankName, Constant.Instance.rankName, 
				callBackAllRank = new StorageResponseRankAll());
			
			scoreBoardService = sp.BuildScoreBoardService();
			scoreBoardService.GetUserRanking(Constant.Instance.rankName, Constant.Instance.userName, callBackMyRank = new ScoreBoardResponseMyRank());
		}
	}
	
	/// <summary>
	/// Acts only while the main panel is visible, and opens the ranking view on the all-players
	/// tab.
	/// </summary>
	public void Main_GoRank()
	{		
		if(main.activeSelf)
		{
			Main_SetActive(false);
			
			Rank_SetActive(true);
			allRank.SetActive(true);
			nationRank.SetActive(false);
			nationMyRank.SetActive(false);
			
			Constant.Instance.CheckConnect();
			
			if(Constant.Instance.isConnect)
			{
				AllRank();
			}
			else
			{
				CreatePopup(23);
			}
		}
	}
	
	// Nation
	void NationRank()
	{
		if(isNationRankUpdate == 0)
		{
			isNationRankUpdate = 1;
			
			storageService = sp.BuildStorageService();
			storageService.FindDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.RANK_COLLECTION, "ww1-nation-rank", "ww1-nation-rank", 
				callBackNationRank = new StorageResponseNationRank());
			
			scoreBoardService = sp.BuildScoreBoardService();
			scoreBoardService.GetUserRanking("ww1-nation-rank", Constant.Instance.userLan, callBackNationMyRank = new ScoreBoardResponseNationMyRank());
		}
	}
	
	public void Rank_GoNationRank()
	{
		allRank.SetActive(false);
		nationRank.SetActive(true);
		nationMyRank.SetActive(false);
		
		Constant.Instance.CheckConnect();
		
		if(Constant.Instance.isConnect)
		{
			NationRank();
		}
		else
		{
			CreatePopup(23);
		}
	}
	// NationMy
	void NationMyRank()
	{
		if(isNationUpdate == 0)
		{
			isNationUpdate = 1;
			
			storageService = sp.BuildStorageService();
			storageService.FindDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.RANK_COLLECTION, Constant.Instance.userLan, Constant.Instance.userLan, 
				callBackContryRank = new StorageResponseContryRank());
			
			scoreBoardService = sp.BuildScoreBoardService();
			scoreBoardService.GetUserRanking(Constant.Instance.userLan, Constant.Instance.userName, callBackContryMyRank = new ScoreBoardResponseContryMyRank());
		}
	}
	
	public void Rank_GoNationMyRank()
	{
		allRank.SetActive(false);
		nationRank.SetActive(false);
		nationMyRank.SetActive(true);
		
		Constant.Instance.CheckConnect();
		
		if(Constant.Instance.isConnect)
		{
			NationMyRank();
		}
		else
		{
			CreatePopup(23);
		}
	}
}

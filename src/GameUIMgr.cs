/*
 * Runs the in-flight UI of the game: it switches the HUD, pause, landing, store, gyro-setting and
 * touch-to-start panels, and forwards button presses to the airplane controller and other objects
 * reached through TagMgr. Purchases change the balances in Constant.Instance first and push a wait
 * popup. When online they then start an App42 storage update whose response object LateUpdate
 * polls each frame; offline they call BuyResult at once. LateUpdate also runs a one-time account
 * setup while Constant.Instance.CreateDB is 0. AdMob interstitials and AdColony reward videos are
 * loaded here, and the static addItemConsumableInofIdx carries the consumable a reward video will
 * grant, with -1 meaning none is pending.
 */
using UnityEngine;
using System.Collections;
using System;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using GoogleMobileAds.Api;
using AssemblyCSharp;

/// <summary>
/// Start registers the instance as TagMgr.GameUIMgr, and the airplane, store and pause code reaches
/// these handlers through that reference.
/// </summary>
public class GameUIMgr : MonoBehaviour
{
	/// <summary>
	/// Shown together with the pause and landing panels, and hidden again by Pause_InGame and
	/// Pause_GyroReSetting.
	/// </summary>
	public GameObject S_M_G;
	public GameObject inGame;
	public GameObject landing;
	public GameObject pause;
	public GameObject gyroSetting;
	public GameObject touchScreen;
	public GameObject store_02;
	public GameObject UIGrid_G;
	public GameObject UIGrid_M;
	public GameObject tutorial;
	/// <summary>
	/// InGame_GoLanding shows this when it refuses to land. While it is active, the next call goes
	/// straight to the landing panel.
	/// </summary>
	public GameObject inGame_touchMe;

	public GameObject GameText;
	public GameObject Bomb_empty_text;
	public GameObject rocket_empty_text;
	public GameObject refresh_empty_text;
	public GameObject gun_empty_text;

	public GameObject npcHP;
	public GameObject npcHpGreenBar;
	public GameObject npcHpRedBar;

	/// <summary>
	/// advertise and itmeBtn are swapped. CreateAdButton shows advertise and hides itmeBtn when a
	/// reward video is available, and HandleInterstitialClosing swaps them back after the reward is
	/// granted.
	/// </summary>
	public GameObject	advertise;
	public GameObject	itmeBtn;

	public GameObject _Popup;
	public GameObject _WaitPopup;
	/// <summary>
	/// Each purchase pushes one wait popup through CreateWaitPopup, and BuyResult pops exactly one.
	/// Calling BuyResult without a prior push makes Stack.Pop throw InvalidOperationException.
	/// </summary>
	[System.NonSerialized]
	public System.Collections.Stack	waitPopup = new System.Collections.Stack();
	public GameObject _PopupIngame;
	public GameObject _DropItemText;

	/// <summary>
	/// Parent for every popup, drop text and wait popup created here.
	/// </summary>
	public Transform	Anchor;

	[System.NonSerialized]
	public bool		isResult;

	/// <summary>
	/// Filled in Start from the first Camera among this object's children; SetCamDepth changes its
	/// depth.
	/// </summary>
	[System.NonSerialized]
	public Camera	camera;	
	/// <summary>
	/// Two separate interstitial units. The video unit re-subscribes every handler when rebuilt,
	/// while the result unit only re-subscribes its closing handler.
	/// </summary>
	private InterstitialAd				interstitialVideo;
	private InterstitialAd				interstitialResult;

	/// <summary>
	/// Built in Start from the key pair in Constant.Instance. A new storage or user service is
	/// built from it for each request.
	/// </summary>
	private ServiceAPI					sp;
	private StorageService				storageService;
	/// <summary>
	/// Response of the latest purchase write. A null value means no write is pending; LateUpdate
	/// clears it once the status is no longer waiting.
	/// </summary>
	private StorageResponseInsert		callBackInsert;

	/// <summary>
	/// Once an insert of the new user document fails, this stays true and LateUpdate stops the
	/// account setup for the life of this component.
	/// </summary>
	private bool						createError;
	private UserService					userService;
	/// <summary>
	/// callBackCreate, callBackInsertCreate and callBackFindDocumentByKeyValue form a chain: find,
	/// then create the user if not found, then insert the user document. The find only starts when
	/// all three are null.
	/// </summary>
	private UserResponseCreate			callBackCreate;
	private StorageResponseInsert		callBackInsertCreate;
	private StorageResponseFindDocumentKeyValue	callBackFindDocumentByKeyValue;


	/// <summary>
	/// Passed with appId and zoneString to AdColony.Configure in Awake; zoneString is also the zone
	/// checked and shown for reward videos.
	/// </summary>
	public string		appVersion = "1.0";
	public string		appId = string.Empty;
	public string		zoneString = string.Empty;

	/// <summary>
	/// Fetched from the tutorial object the first time InGame_Pause runs and reused after that.
	/// </summary>
	private Tutorial	tuto;

	//-------------------------------
	// Google Admob
	//

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
		
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
		
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
		
	/// <summary>
	/// An interstitial is shown once, so on closing the used one is destroyed. A new one is then
	/// built with the same handlers and starts loading, so GoogleAdShowVideo has a loaded ad next
	/// time.
	/// </summary>
	private void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
		if (interstitialVideo != null) interstitialVideo.Destroy(); 
		interstitialVideo = new InterstitialAd(Constant.Instance.GOOGLE_AD_ID_AD);
		interstitialVideo.AdLoaded += HandleInterstitialLoaded;
		interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitialVideo.AdOpened += HandleInterstitialOpened;
		interstitialVideo.AdClosing += HandleInterstitialClosing;
		interstitialVideo.AdClosed += HandleInterstitialClosed;
		interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;
		AdRequest request = new AdRequest.Builder().Build();
		interstitialVideo.LoadAd(request);

		// If a reward offer was pending, the item is granted through Pause_ItemAdd(false), the
		// offer is cleared and the item button comes back in place of the ad button.
		if(addItemConsumableInofIdx != -1)
		{
			Pause_ItemAdd(false); 
			addItemConsumableInofIdx = -1; 
			advertise.SetActive(false);
			itmeBtn.SetActive(true);
		}
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	/// <summary>
	/// Reloads the result interstitial the same way. Only AdClosing is subscribed, so this unit
	/// never grants items.
	/// </summary>
	private void HandleInterstitialClosingResult(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
		if (interstitialResult != null) interstitialResult.Destroy();
		interstitialResult = new InterstitialAd(Constant.Instance.GOOGLE_AD_ID_RESULT);
		interstitialResult.AdClosing += HandleInterstitialClosingResult;

		AdRequest request = new AdRequest.Builder().Build();
		interstitialResult.LoadAd(request);
	}


	//-------------------------------
	// Store
	//

	public static int addItemConsumableInofIdx = -1;

	/// <summary>
	/// Coin_SetActive and Cash_SetActive both toggle the single store panel; which grid shows
	/// inside it is chosen by the caller.
	/// </summary>
	public void Coin_SetActive(bool b)
	{
		store_02.SetActive(b);
	}	
	public void Cash_SetActive(bool b)
	{
		store_02.SetActive(b);
	}

	public void Pause_GoCoin()
	{
        // Store shortcuts do nothing while the landing panel is up.
        if (landing.activeSelf)
			return;
		
		pause.SetActive(false);
		Coin_SetActive(true);

		UIGrid_G.SetActive(false);
		UIGrid_M.SetActive(true);
	}

	public void Pause_GoCash()
	{
        if (landing.activeSelf)
			return;

		pause.SetActive(false);
		Cash_SetActive(true);

		UIGrid_G.SetActive(true);
		UIGrid_M.SetActive(false);
	}

	/// <summary>
	/// Closes the store and returns to the pause menu. The store must be hidden before
	/// InGame_Pause, which returns early while store_02 is active.
	/// </summary>
	public void CoinCash_GoPause()
	{
		UIGrid_G.SetActive(false);
		UIGrid_M.SetActive(false);

		store_02.SetActive(false);
		InGame_Pause();
	}	

	//-------------------------------
	// Awake & Start & OnApplicationPause & LateUpdate
	//
	
	void Awake()
	{	
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_ZONE_ID";
		// Configured in Awake so the AdColony callbacks are in place before Start or any ad
		// request runs.
		AdColony.Configure(appVersion, appId, new string[]{ zoneString });
		AdColony.OnVideoFinished = OnVideoFinished;	
		AdColony.OnV4VCResult = OnV4VCResult;
	}

	/// <summary>
	/// Grants the pending reward whether or not ad_shown is true, then clears the offer index.
	/// </summary>
	public void OnVideoFinished(bool ad_shown)
	{
		if(addItemConsumableInofIdx != -1)
		{
			Pause_ItemAdd(false);
		}
		addItemConsumableInofIdx = -1;
	}

	/// <summary>
	/// Only a successful reward result grants the pending item; a failure keeps
	/// addItemConsumableInofIdx as it was.
	/// </summary>
	private void OnV4VCResult(bool success, string name, int amount)
	{
		if (success) // amount is how much virtual currency is awarded
		{
			if(addItemConsumableInofIdx != -1)
			{
				Pause_ItemAdd(false);
			}
			addItemConsumableInofIdx = -1;
		}
		else
		{ // No currency awarded due to ad not being available, etc.
		}
	}

	public void UnityAdShow() 
	{	
		// premptView is fixed false, so an available video is shown straight away through ShowV4VC
		// with no pre-popup. If none is available, only a log line results.
		if(AdColony.IsV4VCAvailable(zoneString))
		{
			bool premptView = false;
			bool showPrePopup = false;
			if(premptView)
			{ 
				AdColony.OfferV4VC(showPrePopup, zoneString); 
			} else 
			{ 
				AdColony.ShowV4VC(showPrePopup, zoneString); 
			}
		}
		else
		{UnityEngine.Debug.Log("V4VC Ad Not Available");}		
	}

	public void ActiveGameText()
	{
	    // These activators only switch the text on; hiding it again is left to the text objects or
	    // their callers.
	    if(!this.GameText.activeSelf)
	    this.GameText.SetActive(true);
	}

	public void ActiveBomb_empty_text()
	{
		if(!Bomb_empty_text.activeSelf)
		Bomb_empty_text.SetActive(true);
	}

	public void Activerocket_empty_text()
	{
		if(!rocket_empty_text.activeSelf)
			rocket_empty_text.SetActive(true);
	}
	
	public void Activerefresh_empty_text()
	{
		if(!refresh_empty_text.activeSelf)
			refresh_empty_text.SetActive(true);
	}
	
	public void Activegun_empty_text()
	{
		if(!gun_empty_text.activeSelf)
			gun_empty_text.SetActive(true);
	}
	
	/// <summary>
	/// Start hides every panel except the touch screen. Play starts in TouchScreen_GameStar, when
	/// the player touches.
	/// </summary>
	void Start()
	{
		TagMgr.GameUIMgr = this;

		advertise.SetActive(false);
		itmeBtn.SetActive(true);

		sp = new ServiceAPI(Constant.Instance.apiKey, Constant.Instance.secretKey);

		interstitialVideo = new InterstitialAd(Constant.Instance.GOOGLE_AD_ID_AD);
		interstitialVideo.AdLoaded += HandleInterstitialLoaded;
		interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitialVideo.AdOpened += HandleInterstitialOpened;
		interstitialVideo.AdClosing += HandleInterstitialClosing;
		interstitialVideo.AdClosed += HandleInterstitialClosed;
		interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;
		AdRequest request = new AdRequest.Builder().Build();
		interstitialVideo.LoadAd(request);

		interstitialResult = new InterstitialAd(Constant.Instance.GOOGLE_AD_ID_RESULT);
		interstitialResult.AdClosing += HandleInterstitialClosingResult;
		AdRequest request_result = new AdRequest.Builder().Build();
		interstitialResult.LoadAd(request_result);

		camera = gameObject.GetComponentInChildren<Camera>(); 

		this.S_M_G.SetActive(false);
		this.inGame.SetActive(false);
		this.landing.SetActive(false);
		this.pause.SetActive(false);
		this.touchScreen.SetActive(true);
		this.inGame_touchMe.SetActive(false);
		this.gyroSetting.SetActive(false);
		// Reset here because the static index outlives the previous scene.
		addItemConsumableInofIdx = -1;
	}

	void OnApplicationPause( bool pauseStatus )
	{
		// Leaving the app opens the pause menu, but not while a reward offer is pending. That way,
		// showing the reward video, which takes the app out of focus, does not drop the player
		// into pause.
		if(pauseStatus)
			if(addItemConsumableInofIdx == -1)
				InGame_Pause();
	}

	void OnApplicationFocus( bool focusStatus )
	{
		// Only losing focus matters here; regaining focus changes nothing.
		if(focusStatus){}
		else
			if(addItemConsumableInofIdx == -1)
				InGame_Pause();
	}

	void LateUpdate()
	{

		// Refreshes Constant.Instance.isConnect each frame before the purchase and account checks
		// below read it.
		Constant.Instance.CheckConnect();
		
		// Back/Escape is ignored while a purchase wait popup's state is set. Otherwise it steps
		// back: store to pause, pause to play, play to pause; InGame_Pause may still refuse.
		if (Input.GetKeyUp(KeyCode.Escape) && WaitPopup.state == WaitPopup.STATE.None)
		{
			if( this.store_02.activeSelf ) 
			{
				this.store_02.SetActive(false);
				InGame_Pause();
			}
			else if( this.store_02.activeSelf )
			{
				this.store_02.SetActive(false);
				InGame_Pause();
			}
			else if( this.pause.activeSelf )
			{
				Pause_InGame();
			}
			else
			{
				InGame_Pause();
			}
		}

		// A success and a non-waiting failure both end in BuyResult, so the wait popup is always
		// removed. A waiting status is checked again next frame.
		if(callBackInsert != null)
		{ 
			if( Constant.STATUS_SUCCESS == callBackInsert.getAttErrorCode() )
			{
				callBackInsert = null;
				BuyResult();
			}
			else if( Constant.STATUS_WATEING == callBackInsert.getAttErrorCode() )
			{
			}
			else
			{
				// A failed write falls back to the local save.
				callBackInsert = null;
				BuyResult();
			}
		}

		// CreateDB 0 means the cloud user record is not yet known to exist, and the steps below
		// run only while a connection is up.
		if(0 == Constant.Instance.CreateDB)
		{
			Constant.Instance.CheckConnect();
			
			if(Constant.Instance.isConnect)
			{
				// Debug builds use the device identifier as the user name, so each test device
				// gets its own record.
				if( Debug.isDebugBuild )
					Constant.Instance.userName = SystemInfo.deviceUniqueIdentifier;

				if( createError == false )
				{
					if(callBackCreate == null && callBackInsertCreate == null  && callBackFindDocumentByKeyValue == null )
					{
						storageService = sp.BuildStorageService();
						// Looks up the user document by user name in the user collection; the
						// response is checked further down in this same pass and on later frames.
						storageService.FindDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName,callBackFindDocumentByKeyValue = new StorageResponseFindDocumentKeyValue());
					}
	
					if(callBackCreate != null)
					{
						Debug.Log( callBackCreate.getAttErrorCode() );
						// Success and failure of CreateUser both go on to insert the user
						// document, so only the insert result decides whether setup finished.
						if( Constant.STATUS_SUCCESS == callBackCreate.getAttErrorCode() )
						{
							callBackCreate = null;
							
							storageService = sp.BuildStorageService();
							storageService.InsertJSONDocument(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.GetUserStr(), callBackInsertCreate = new StorageResponseInsert());
						}
						else if( Constant.STATUS_WATEING == callBackCreate.getAttErrorCode() )
						{
	
						}
						else
						{
							callBackCreate = null;
							
							storageService = sp.BuildStorageService();
							storageService.InsertJSONDocument(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.GetUserStr(), callBackInsertCreate = new StorageResponseInsert());
						}
					}
	
					if(callBackFindDocumentByKeyValue != null)
					{
						Debug.Log( callBackFindDocumentByKeyValue.getAttErrorCode() );
						// A found document means the account exists. CreateDB becomes 1, which
						// ends this setup on later frames, and the flag is saved through
						// TableMgr.SaveForEncrypt.
						if( Constant.STATUS_SUCCESS == callBackFindDocumentByKeyValue.getAttErrorCode() )
						{
							callBackFindDocumentByKeyValue = null;
							Constant.Instance.CreateDB = 1;
							TableMgr.SaveForEncrypt(true);
						}
						else if( Constant.STATUS_WATEING == callBackFindDocumentByKeyValue.getAttErrorCode() )
						{
						}
						else
						{
							// A failed lookup creates the App42 user, with an email made of the
							// user name followed by emailId.
							callBackFindDocumentByKeyValue = null;

							userService = sp.BuildUserService();
							userService.CreateUser(Constant.Instance.userName, Constant.Instance.password, Constant.Instance.userName + Constant.Instance.emailId, callBackCreate = new UserResponseCreate());
						}
					}
			
					if(callBackInsertCreate != null)
					{
						Debug.Log( callBackInsertCreate.getAttErrorCode() );
						// A successful insert finishes setup the same way a found document does; a
						// failed insert sets createError instead.
						if( Constant.STATUS_SUCCESS == callBackInsertCreate.getAttErrorCode() )
						{
							callBackInsertCreate = null;
							Constant.Instance.CreateDB = 1;
							TableMgr.SaveForEncrypt(true);
						}
						else if( Constant.STATUS_WATEING == callBackInsertCreate.getAttErrorCode() )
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
	}
	//-------------------------------
	// ReGyroSetting & GoogleAdShow
	//
	 

	public void ReGyroSetting()
	{
		// Recalibrates the airplane's acceleration reference and resumes time, which stays at 0
		// while the gyro panel is up.
		TagMgr.AirplaneCtl.InitAcceleration();
		this.gyroSetting.SetActive(false);
		Time.timeScale = 1.0f;
	}

	public void GoogleAdShowVideo()
	{
		// No retry is made when the ad has not loaded; the call only logs and returns.
		if (interstitialVideo.IsLoaded())
		{
			interstitialVideo.Show();
		}
		else
		{
			print("interstitialVideo is not ready yet.");
		}
	}

	public void GoogleAdShowResult()
	{
		if (interstitialResult.IsLoaded())
		{
			interstitialResult.Show();
		}
		else
		{
			print("interstitialResult is not ready yet.");
		}
	}

	


	//-------------------------------
	// Create
	//

	public void ShowAd()
	{
		// CreatePopupIngame reads addItemConsumableInofIdx for the description and icon, so that
		// index must point at a consumable before this runs.
		CreatePopupIngame(-1);
		Time.timeScale = 0;
	}

	public void SetCamDepth(int depth)
	{
		camera.depth = depth;
	}

	
	/// <summary>
	/// The prefab is parented to Anchor and its local transform reset. Setting transform.parent
	/// keeps the world pose, so without the reset the popup would keep its prefab position and
	/// scale.
	/// </summary>
	public void CreatePopup(int popupidx)
	{
		GameObject popupObject = Instantiate(_Popup) as GameObject;

		popupObject.transform.parent = Anchor;
		popupObject.transform.localPosition = Vector3.zero;
		popupObject.transform.localRotation = Quaternion.identity;
		popupObject.transform.localScale = Vector3.one;

		Popup popup = popupObject.GetComponent<Popup>();
		popup.SetPopup(popupidx);		
	}

	public void CreateDropItemText(string s)
	{
		GameObject textObject = Instantiate(_DropItemText) as GameObject;
		
		textObject.transform.parent = Anchor;
		textObject.transform.localPosition = Vector3.zero;
		textObject.transform.localRotation = Quaternion.identity;
		textObject.transform.localScale = Vector3.one;
		
		DropItemText dropItemText = textObject.GetComponent<DropItemText>();
		dropItemText.SetText(s);
	}

	public void CreatePopupIngame(int popupidx)
	{
		GameObject popupObject = Instantiate(_PopupIngame) as GameObject;
		
		popupObject.transform.parent = Anchor;
		popupObject.transform.localPosition = Vector3.zero;
		popupObject.transform.localRotation = Quaternion.identity;
		popupObject.transform.localScale = Vector3.one;
		
		PopupIngame popup = popupObject.GetComponent<PopupIngame>();
		popup.SetPopup(popupidx);

		// The description and icon come from the pending reward index, not from popupidx.
		popup.itemDes.text = TableMgr.Item_Consumable_Desc(addItemConsumableInofIdx);

		// Maps ItemType to an icon slot: 1 shows icons[1], 2 shows icons[0], 4 shows icons[2], 6
		// shows icons[3]; any other type shows no icon.
		switch(TableMgr.item_consumable[addItemConsumableInofIdx].ItemType)
		{
		case 1:
			popup.icons[1].SetActive(true);
			break;

		case 2:
			popup.icons[0].SetActive(true);
			break;
			
		case 4:
			popup.icons[2].SetActive(true);
			break;
			
		case 6:
			popup.icons[3].SetActive(true);
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// The offer index is stored only when AdColony has a video ready. Otherwise nothing changes
	/// and the item button stays.
	/// </summary>
	public void CreateAdButton(int ConsumableInofIdx)
	{
		if(AdColony.IsV4VCAvailable(zoneString))
		{
			addItemConsumableInofIdx = ConsumableInofIdx;

			advertise.SetActive(true);
			itmeBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Runs after a purchase is saved, either from the cloud callback or straight away when
	/// offline. It expects one wait popup on the stack, pushed when the purchase started.
	/// </summary>
	private void BuyResult()
	{
		// Saves the updated balances locally on both the online and offline paths.
		TableMgr.SaveForEncrypt(true);
		Destroy(waitPopup.Pop() as GameObject);
		// WaitPopup.state, set by the purchase method, picks the follow-up. InGame also applies
		// the item chosen in the pause menu; Gold and MMoney only show popup 20.
		switch(WaitPopup.state)
		{
		case WaitPopup.STATE.Gold:
		{			
 		CreatePopup(20);
			break;
		}
		case WaitPopup.STATE.MMoney:
		{
			CreatePopup(20);
			break;
		}
		case WaitPopup.STATE.InGame:
		{
			Pause_ItemAdd(true);
			CreatePopup(20);
			break;

		}
		case WaitPopup.STATE.None:
			break;
		}
	}


	
	public void GetGold()
	{
		
		// StoreCtl.selectidx indexes shop_exchange directly, and the gold granted comes from the
		// consumable that entry points at. No price is checked.
		int	gold			= TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx].ItemIndex].Gold;
		CreateWaitPopup();
		WaitPopup.state = WaitPopup.STATE.Gold;
		
		Constant.Instance.UpdateUser( Constant.Instance.userBP
		                             ,Constant.Instance.userM
		                             ,Constant.Instance.userGold + gold);
		
		
		// Entries from index 2 up set userFreeAD to 1 in the same update; for example, selectidx 3
		// sets it and selectidx 1 does not.
		if( 2 <= StoreCtl.selectidx )//광고
		{
			Constant.Instance.userFreeAD = 1;
		}


		Constant.Instance.CheckConnect();

		if(Constant.Instance.isConnect)
		{
			storageService = sp.BuildStorageService();
			// The whole user record from GetUserStr replaces the cloud document keyed by user
			// name; LateUpdate handles the response.
			storageService.UpdateDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(),callBackInsert = new StorageResponseInsert());
		}
		else
		{
			BuyResult();
		}
		
	}

	public void GetMMoney()
	{
		// M-money entries sit six places after the gold ones, so selectidx 0 reads
		// shop_exchange[6].
		int	price			= TableMgr.shop_exchange[StoreCtl.selectidx + 6].Price_Gold;
		int mmoney			= TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx + 6].ItemIndex].Mmoney;

		// Pays in gold for M money. With userGold 200 and price 150, gold drops to 50 and M rises
		// by mmoney; with userGold 100, popup 6 appears and nothing changes.
		if(Constant.Instance.userGold >= price)
		{
			CreateWaitPopup();
			WaitPopup.state = WaitPopup.STATE.MMoney;

			Constant.Instance.UpdateUser( Constant.Instance.userBP
			                             ,Constant.Instance.userM + mmoney
			                             ,Constant.Instance.userGold - price);

			Constant.Instance.CheckConnect();

			if(Constant.Instance.isConnect)
			{
				storageService = sp.BuildStorageService();
				storageService.UpdateDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(),callBackInsert = new StorageResponseInsert());
			}
			else
			{
				BuyResult();
			}
		}
		else
		{
			CreatePopup(6);
		}
	}

	/// <summary>
	/// Builds a wait popup under Anchor and pushes it so BuyResult can destroy it after the save.
	/// </summary>
	public void CreateWaitPopup()
	{
		GameObject waitPopupObject = Instantiate(_WaitPopup) as GameObject;
		
		waitPopupObject.transform.parent = Anchor;
		waitPopupObject.transform.localPosition = Vector3.zero;
		waitPopupObject.transform.localRotation = Quaternion.identity;
		waitPopupObject.transform.localScale = Vector3.one;
		
		waitPopup.Push(waitPopupObject);		
	}

	/// <summary>
	/// Builds a green or red bar under npcHP with a reset local transform and returns it; the
	/// caller keeps and destroys it.
	/// </summary>
	public GameObject CreateNpcHpBar(bool isGreen)
	{
		GameObject hpBar;
		if(isGreen)	hpBar = Instantiate(npcHpGreenBar) as GameObject;
		else		hpBar = Instantiate(npcHpRedBar) as GameObject;

		hpBar.transform.parent = npcHP.transform;
		hpBar.transform.localPosition = Vector3.zero;
		hpBar.transform.localRotation = Quaternion.identity;
		hpBar.transform.localScale = Vector3.one;

		return hpBar;
	}

	//-------------------------------
	// Button Event - InGame
	//


	public void InGame_Pause()
	{
		if(tuto==null)
			tuto = tutorial.GetComponent<Tutorial>();

		// Pausing is refused while the touch screen, a tutorial step, landing, store or gyro
		// setting is showing.
		if(touchScreen.activeSelf || tuto.isTutorialActive() || landing.activeSelf || store_02.activeSelf || gyroSetting.activeSelf)
			return;
		
		if(Debug.isDebugBuild)Debug.Log("OnClickPause()");
		
		// An active booster is cancelled by resetting speed to MoveSpeed(), so play does not
		// resume with the boost still applied.
		if(TagMgr.AirplaneCtl.isBoosterUp)
		{
			TagMgr.AirplaneCtl.isBoosterUp = false;
			TagMgr.AirplaneCtl.speed = TagMgr.AirplaneCtl.MoveSpeed();
		}

		this.inGame.SetActive(false);
		this.pause.SetActive(true);
		
		this.S_M_G.SetActive(true);
		
		Time.timeScale = 0f;
	}

	public void InGame_GoLanding()
	{
        // Landing opens when touchMe is already showing, time has run out, HP is 0 or less, or
        // Landing.isComplete is false. Otherwise the first call only shows touchMe.
        if(inGame_touchMe.activeSelf || TagMgr.SpotCtl.LimitedTime <= 0.0f || TagMgr.AirplaneCtl.hp <= 0 || !Landing.isComplete)
		{
			this.inGame.SetActive(false);

			this.S_M_G.SetActive(true);
			this.landing.SetActive(true);

			// The Landing component is looked up once and cached in TagMgr.
			if(null == TagMgr.Landing)
				TagMgr.Landing = TagMgr.GameUIMgr.landing.GetComponent<Landing>();
		
			TagMgr.Landing.SetLanding();

			Time.timeScale = 0f;
		}
		else
		{
			inGame_touchMe.SetActive(true);
		}
	}

	public void InGame_TouchMe()
	{
		InGame_GoLanding();
	}

	public void InGame_GunPress()
	{
		// Firing lasts while the button is held: press sets the flag and release clears it.
		TagMgr.AirplaneCtl.isGun = true;
		TagMgr.BtnGun.SetGunAction(true);

		
	    if(Debug.isDebugBuild) Debug.Log("InGame_GunPress");
	}

	public void InGame_GunRelease()
	{
		TagMgr.AirplaneCtl.isGun = false;
		TagMgr.BtnGun.SetGunAction(false);

		
		if(Debug.isDebugBuild) Debug.Log("InGame_GunRelease");
	}

	public void InGame_BoosterUpPress()
	{
		// The guard keeps repeated presses from stacking boosterUpAdd. With speed 10 and an add of
		// 5, press gives 15, a second press keeps 15 and release returns 10.
		if(TagMgr.AirplaneCtl.isBoosterUp == false)
		{
			TagMgr.AirplaneCtl.isBoosterUp = true;
			TagMgr.AirplaneCtl.speed += TagMgr.AirplaneCtl.boosterUpAdd;
		}

		if(Debug.isDebugBuild) Debug.Log("InGame_BoosterUpPress");
	}
	
	public void InGame_BoosterUpRelease()
	{
		if(TagMgr.AirplaneCtl.isBoosterUp == true)
		{
			TagMgr.AirplaneCtl.isBoosterUp = false;
			TagMgr.AirplaneCtl.speed -= TagMgr.AirplaneCtl.boosterUpAdd;
		}
		if(Debug.isDebugBuild) Debug.Log("InGame_BoosterUpRelease");
	}
	
	public void InGame_BombPress()
	{
		if(Debug.isDebugBuild)Debug.Log("InGame_BombRelease()");

		// Press prepares the bomb through InitBomb and release drops it through Bomb.
		TagMgr.AirplaneCtl.InitBomb();
	}

	public void InGame_BombRelease()
	{
		if(Debug.isDebugBuild)Debug.Log("InGame_BombRelease()");

		TagMgr.AirplaneCtl.Bomb();
	}
	
	public void InGame_MissilePress()
	{
		if(Debug.isDebugBuild) Debug.Log("InGame_MissilePress");

		// Missile fire follows the button: held sets isMissile, released clears it.
		TagMgr.AirplaneCtl.isMissile = true;
	}
	
	public void InGame_MissileRelease()
	{
		if(Debug.isDebugBuild) Debug.Log("InGame_MissileRelease");
		
		TagMgr.AirplaneCtl.isMissile = false;
	}

	public void InGame_DummyRelease()
	{
		TagMgr.AirplaneCtl.Dummy();

		if(Debug.isDebugBuild) Debug.Log("InGame_DummyRelease");
	}

	//-------------------------------
	// Button Event - Landing
	//
	
	public void Landing_ReStart()
	{       
		// The next scene is handed over through LoadingMgr.sceneName and loaded by the loading
		// scene.
		if(Debug.isDebugBuild) Debug.Log("Landing_ReStart()");
		
		if(MainUIMgr.isTutorial)
		{
			// In the tutorial, user group 1 reloads the C tutorial and group 2 the A tutorial. Any
			// other group leaves sceneName as it was.
			if(Constant.Instance.userGroup == 1)
				LoadingMgr.sceneName = LoadingMgr.SCENE_C_TUTORIAL;
			else if(Constant.Instance.userGroup == 2)
				LoadingMgr.sceneName = LoadingMgr.SCENE_A_TUTORIAL;

			Application.LoadLevel("LoadingUIScene");
		}
		else if(TableMgr.choice_camp_pop == 1)
		{
			LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
        	Application.LoadLevel("LoadingUIScene");
			
		}
		else
		{
			LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
        	Application.LoadLevel("LoadingUIScene");
			
		}
        
        // Time.timeScale is global and persists across scene loads, so the 0 set on landing must
        // be undone here.
        Time.timeScale = 1f;
	}

	//-------------------------------
	// Button Event - Pause
	//
	
	public void Pause_InGame()
	{	
		// Resumes play: hides pause and S_M_G, shows the HUD and sets time back to 1.
		if(Debug.isDebugBuild)Debug.Log("Pause_InGame()");

		this.pause.SetActive(false);

		this.S_M_G.SetActive(false);
		this.inGame.SetActive(true);

		Time.timeScale = 1f;		
	}

	public void Pause_MainMenu()
	{
        if(Debug.isDebugBuild)Debug.Log("Pause_MainMenu()");

		MainUIMgr.isTutorial = false;
		// Unlike Pause_SelectMission, this also sets the main menu's state to Main before loading
		// the menu scene.
		MainUIMgr.SetState(MainUIMgr.STATE.Main);
		LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
		Application.LoadLevel("LoadingUIScene");
		Time.timeScale = 1f;
	}

	public void Pause_SelectMission()
	{
		if(Debug.isDebugBuild)Debug.Log("Pause_SelectMission()");
	
		
		MainUIMgr.isTutorial = false;
		LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
		Application.LoadLevel("LoadingUIScene");
		
		Time.timeScale = 1f;
	}

	public void Pause_GyroReSetting()
	{
		// Hides the pause panel but leaves Time.timeScale at 0. ReGyroSetting restarts time after
		// recalibrating.
		this.pause.SetActive(false);

		this.S_M_G.SetActive(false);
		this.inGame.SetActive(true);
		this.gyroSetting.SetActive(true);
		
	}

	/// <summary>
	/// With isInGame true the item is the one picked in the pause menu (Pause.idx) and was paid
	/// for. With false it is the pending reward, and the isAd flags on the airplane are set.
	/// </summary>
	public void Pause_ItemAdd(bool isInGame)
	{ 
		int consumableIdx = addItemConsumableInofIdx; 
		if(isInGame)
		{
			consumableIdx = Pause.idx;
		}
		else
		{
			if(Debug.isDebugBuild)
			addItemConsumableInofIdx = -1;
		}

		if(Debug.isDebugBuild)
		{
			Debug.Log("아이템 구입 인덱스: " + consumableIdx );
		    Debug.Log("itemidx : "+ consumableIdx);
		    Debug.Log(TableMgr.Item_Consumable_Name(consumableIdx));
		    Debug.Log(TableMgr.Item_Consumable_Desc(consumableIdx));
			Debug.Log(TableMgr.item_consumable[consumableIdx].ItemType);
		}

		switch(TableMgr.item_consumable[consumableIdx].ItemType)
		{
		case 1: // 무기전체 보충
			{
				if(!isInGame)
				{
					TagMgr.AirplaneCtl.isAdReload = true;
				}

				// Half loads use integer division, so a BombLoad of 5 gives 2.
				int halfBombLoad = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].BombLoad / 2;
				int halfRocketLoad =TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].RocketLoad / 2;

				// A rate of 50 raises counts to at least half and never lowers them; any other
				// rate refills to full. With BombLoad 6, a bombCnt of 1 becomes 3 and a bombCnt of
				// 4 stays 4.
				if(TableMgr.item_consumable[consumableIdx].RecoveryRate == 50)
				{
					if(TagMgr.AirplaneCtl.bombCnt < halfBombLoad)
						TagMgr.AirplaneCtl.bombCnt = halfBombLoad;

					if(TagMgr.AirplaneCtl.missileCnt < halfRocketLoad)
						TagMgr.AirplaneCtl.missileCnt = halfRocketLoad;
				}
				else
				{
                    TagMgr.AirplaneCtl.bombCnt = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].BombLoad;
					TagMgr.AirplaneCtl.missileCnt = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].RocketLoad;
				}

				// The weapon buttons are re-initialised so they show the new counts.
				TagMgr.BtnBomb.Init();
				TagMgr.BtnMissile.Init();

				// An EffectIndex above -1 spawns an effect parented to the plane's
				// w1_plane_dy_smoke02 transform, so it follows the plane.
				if(TableMgr.item_consumable[consumableIdx].EffectIndex > -1)
				{
					GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[consumableIdx].EffectIndex, Vector3.zero);
					if(null != effect)
					{
						effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localRotation = Quaternion.identity;
					}
				}
				
				break;
			}
		case 2: // HP회복
			{
				if(!isInGame)
					TagMgr.AirplaneCtl.isAdhp = true;

				if(TableMgr.item_consumable[consumableIdx].RecoveryRate == 50)
				{
					// As with weapons, a rate of 50 raises HP to at least half and never lowers it.
					if(TagMgr.AirplaneCtl.hp < TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP / 2)
						TagMgr.AirplaneCtl.hp = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP / 2;
				}
				else
				{
					TagMgr.AirplaneCtl.hp = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP;
				}
				// Refreshes the HP display after the change.
				TagMgr.AirPlaneHP.Init();

				if(TableMgr.item_consumable[consumableIdx].EffectIndex > -1)
				{
					GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[consumableIdx].EffectIndex, Vector3.zero);
					if(null != effect)
					{
						effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localRotation = Quaternion.identity;
					}
				}
				break;
			}
		case 3: // 무기전체 강화_ potion
			{
				// Types 3, 7, 8 and 9 do nothing here.
				break;
			}
		case 4: // 무적상태 
			{
				if(!isInGame)
					TagMgr.AirplaneCtl.isAdShild = true;

				// The item's ServiceTime is stored as the avoidability duration before
				// StartAvoidability runs.
				TagMgr.AirplaneCtl.AvoidabilityTimeBackup = TableMgr.item_consumable[consumableIdx].ServiceTime;
				TagMgr.AirplaneCtl.StartAvoidability();
				TagMgr.AirplaneCtl.CreateAvoidabilityEffect();

				if(TableMgr.item_consumable[consumableIdx].EffectIndex > -1)
				{
					GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[consumableIdx].EffectIndex, Vector3.zero);
					if(null != effect)
					{
						effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localRotation = Quaternion.identity;
					}
				}
				break;
			}
		case 5: // 플레취 다츠샷
			{
				// Resets cooldown and count to the fighter's table values; this type sets no ad
				// flag.
				TagMgr.AirplaneCtl.dummyCoolTime = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].FlechCoolTime;

				TagMgr.AirplaneCtl.dummyCnt = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].FlechetteLoad;

				TagMgr.BtnDummy.Init();

				if(TableMgr.item_consumable[consumableIdx].EffectIndex > -1)
				{
					GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[consumableIdx].EffectIndex, Vector3.zero);
					if(null != effect)
					{
						effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localRotation = Quaternion.identity;
					}
				}
				break;
			}
		case 6: // 비행시간추가
			{
				if(!isInGame)
					TagMgr.AirplaneCtl.isAdTime = true;

				// Adds ServiceTime to the remaining time: 30 left plus a ServiceTime of 20 gives
				// 50.
				TagMgr.SpotCtl.LimitedTime += TableMgr.item_consumable[consumableIdx].ServiceTime;

				if(TableMgr.item_consumable[consumableIdx].EffectIndex > -1)
				{
					GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[consumableIdx].EffectIndex, Vector3.zero);
					if(null != effect)
					{
						effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localRotation = Quaternion.identity;
					}
				}
				break;
			}
		case 7: // 점수상승
			{
				break;
			}
		case 8: // 드랍 아이템 상승
			{
				break;
			}
		case 9: // 무료 구입 회수
			{
				break;
			}
		}	
	}

	/// <summary>
	/// Charges the price of the item picked in the pause menu. The item itself is applied later in
	/// BuyResult through Pause_ItemAdd(true).
	/// </summary>
	public void Pause_ItemGet()
	{
        int	ConsumableIdx	= Pause.idx;
        int gold			= TableMgr.item_consumable[ConsumableIdx].PriceGold;
        int	mmoney			= TableMgr.item_consumable[ConsumableIdx].PriceM;
	

		Debug.Log("gold: " + gold);
		Debug.Log("mmoney: " + mmoney);

       	// The connection is checked once here, and both payment branches use that result.
       	Constant.Instance.CheckConnect();

		switch(TableMgr.item_consumable[ConsumableIdx].ItemType)
		{
		// Only types 1, 2, 4 and 6 can be bought here; any other type does nothing.
		case 1:
		case 2:
		case 4:
		case 6:
			{		
				// A gold price above 0 means the item is paid in gold and PriceM is ignored. With
				// PriceGold 0, PriceM 5 and userM 3, popup 4 appears and nothing is charged.
				if(gold > 0)
				{
					if(Constant.Instance.userGold >= gold)
					{ 
						CreateWaitPopup();
						WaitPopup.state = WaitPopup.STATE.InGame;
						
						Constant.Instance.UpdateUser( Constant.Instance.userBP
						                             ,Constant.Instance.userM
						                             ,Constant.Instance.userGold - gold);
						
						
						if(Constant.Instance.isConnect)
						{
							storageService = sp.BuildStorageService();
							storageService.UpdateDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(),callBackInsert = new StorageResponseInsert());
						}
						else
						{
							BuyResult();
						}

						
					}
					else
					{
						CreatePopup(3);
					}					
				}
				else
				{
					if(Constant.Instance.userM >= mmoney)
					{ 
						CreateWaitPopup();
						WaitPopup.state = WaitPopup.STATE.InGame;
						
						Constant.Instance.UpdateUser( Constant.Instance.userBP
						                             ,Constant.Instance.userM - mmoney
						                             ,Constant.Instance.userGold);

						if(Constant.Instance.isConnect)
						{
							storageService = sp.BuildStorageService();
							storageService.UpdateDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(),callBackInsert = new StorageResponseInsert());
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

				break;
			}
		}
	}

	public void TouchScreen_GameStar()
	{
		// The first touch hides the touch screen, shows the HUD, lifts GameMgr's pause, plays
		// sound 15 and turns on gun aiming.
		touchScreen.SetActive(false);
		this.inGame.SetActive(true);

		TagMgr.GameMgr.isPause = false;
		TagMgr.SoundMgr.PlaySoundEff(15);
		TagMgr.AirplaneCtl.GunAmiOnOff(true);
	}


}

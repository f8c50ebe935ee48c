// References between the objects of the scenes; each object registers itself in Awake.
public static class TagMgr
{
	public static GameUIMgr GameUIMgr;
	public static MainUIMgr MainUIMgr;
	/// <summary>
	/// Each game scene's Awake overwrites this and the other in-game entries. Nothing clears them,
	/// so after leaving the game they still point at the old objects.
	/// </summary>
	public static AirplaneCtl AirplaneCtl;
	public static SpotCtl SpotCtl;
	public static Landing Landing;
	public static BtnGun BtnGun;
	public static BtnBomb BtnBomb;
	public static BtnMissile BtnMissile;
	public static BtnDummy BtnDummy;
	public static EffectMgr EffectMgr;
	public static AirPlaneHP AirPlaneHP;
	public static GameMgr GameMgr;
	public static SoundMgr SoundMgr;
	public static MainPivot MainPivot;
	public static MSCloudCtl MSCloudCtl;
	public static CustomCtl CustomCtl;
	public static MissionInfoCtl MissionInfoCtl;
	public static CampChoice CampChoice;
	public static Profile Profile;
	/// <summary>
	/// GameMgr.Start destroys the loading manager and clears this entry, so the next BuildLoading
	/// makes a new one.
	/// </summary>
	public static LoadingMgr LoadingMgr;
	public static AirplaneMgr AirplaneMgr;
	public static GoogleIABEventListener MyGoogleIABEventListener;
	public static PushAndroid pushAndroid;
}

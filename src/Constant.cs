/*
 * Holds the user's state and the App42 and ad settings in one shared instance. UdateUserAir flips
 * one fighter's mark in the ownership string. GetUserStr builds the user's JSON document by
 * reading the listed fields through reflection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

// The user's state and the cloud settings. Keys and ids are placeholders.
public class Constant
{
	public static Constant Instance = new Constant();

	public const int STATUS_SUCCESS = 1;
	public const int STATUS_WATEING = 2;

	/// <summary>
	/// Field initializers like this and userLan run once, when Instance is created.
	/// </summary>
	public string userName = SystemInfo.deviceUniqueIdentifier;
	public string password = "YOUR_USER_PASSWORD";
	public string emailId = "@example.com";
	public int userBP;
	public int userM;
	public int userGold;
	/// <summary>
	/// Each character marks one fighter: 'O' owned, 'X' not. MainPivot builds its carousel from the
	/// 'O' positions.
	/// </summary>
	public string userAirplaneIdx = "OXXXXX";
	public int userFreeAD;
	public int userGroup;
	public string userLan = RegionInfo.CurrentRegion.TwoLetterISORegionName;
	public int CreateDB;
	public bool isConnect;
	public bool isNewVersion;

	public string apiKey = "YOUR_APP42_API_KEY";
	public string secretKey = "YOUR_APP42_SECRET_KEY";
	public string dbName = "ww1db";
	public string USER_COLLECTION = "user";
	public string RANK_COLLECTION = "rank";
	public string userNameKey = "userName";
	public string rankName = "ww1-rank";

	public string GOOGLE_AD_ID_AD = "YOUR_ADMOB_INTERSTITIAL_ID";
	public string GOOGLE_AD_ID_RESULT = "YOUR_ADMOB_RESULT_INTERSTITIAL_ID";
	public string playGoogleURL = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";

	// The fields of the user's cloud document, under their own names.
	static string[] userFields = { "userBP", "userM", "userGold", "userAirplaneIdx", "userFreeAD", "userGroup", "userLan" };

	public void CheckConnect()
	{
		isConnect = Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void UpdateUser(int bp, int m, int gold)
	{
		userBP = bp;
		userM = m;
		userGold = gold;
	}

	public void UdateUserAir(int idx, bool own)
	{
		char[] owned = userAirplaneIdx.ToCharArray();
		// An idx past the string's length throws; for example, UdateUserAir(2, true) turns
		// "OXXXXX" into "OXOXXX".
		owned[idx] = own ? 'O' : 'X';
		userAirplaneIdx = new string(owned);
	}

	public string GetUserStr()
	{
		Dictionary<string, object> doc = new Dictionary<string, object>();
		doc[userNameKey] = userName;
		foreach (string field in userFields)
			doc[field] = typeof(Constant).GetField(field).GetValue(this);
		return JsonSerializer.Serialize(doc);
	}
}

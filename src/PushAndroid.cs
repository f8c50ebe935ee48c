/*
 * Registers itself in TagMgr and opens one of three pages through Application.OpenURL: a link
 * passed in, the developer page, or the market search.
 */
using UnityEngine;

// Opens the pages that the menu links to.
public class PushAndroid : MonoBehaviour
{
	public string developerSiteURL = "https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID";
	public string marketURL = "market://search?q=pub:YOUR_DEVELOPER_ID";

	void Awake()
	{
		TagMgr.pushAndroid = this;
	}

	public void CallAndroidAPIFacebookOpen(string url)
	{
		Application.OpenURL(url);
	}

	public void CallAndroidAPIShopDeveloperSiteGoogle()
	{
		Application.OpenURL(developerSiteURL);
	}

	public void CallAndroidAPIMarketVelrovo()
	{
		Application.OpenURL(marketURL);
	}
}

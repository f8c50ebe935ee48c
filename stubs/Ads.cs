// Stand-ins for the ad plug-ins (ad services are not rebuilt): Google Mobile Ads and AdColony.
// An ad loads at once and nothing is fetched or drawn; a shown interstitial is closed by the viewer,
// and a rewarded video plays through and rewards.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }

	public class Ad
	{
		protected bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public Ad(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Raise(AdLoaded);
		}

		public bool IsLoaded() { return loaded; }
		public void Destroy() { loaded = false; }

		protected void Raise(EventHandler<EventArgs> e)
		{
			if (e != null)
				e(this, EventArgs.Empty);
		}

		protected void ShowAndClose()
		{
			Raise(AdOpened);
			Raise(AdClosing);
			Raise(AdClosed);
			loaded = false;
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public void Show() { ShowAndClose(); }
	}

	public class BannerView : Ad
	{
		public bool visible;
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
		public void Show() { visible = true; }
		public void Hide() { visible = false; }
	}
}

public class AdColony
{
	static string[] zones = new string[0];
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { zones = zoneIds; }
	public static bool IsV4VCAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }
	public static void ShowV4VC(bool popup, string zoneId) { Play(zoneId); }
	public static void OfferV4VC(bool popup, string zoneId) { Play(zoneId); }

	static void Play(string zoneId)
	{
		Console.WriteLine("AdColony plays a video of zone " + zoneId);
		OnVideoFinished(true);
		OnV4VCResult(true, zoneId, 1);
	}
}

// Stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements), AdColony and Google Mobile
// Ads (GoogleMobileAds.Api). No ad network is reached: a setting, the host's "ads" command, says
// which network has a video ready, and a shown ad is printed.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;

		public static bool isReady () { return ready; }

		public static void Show (string zoneId, ShowOptions options)
		{
			Console.WriteLine (ready ? "(a Unity Ads video plays)" : "(no Unity Ads video)");
			options.resultCallback (ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}

public static class AdColony
{
	public static bool available;
	public static Action<bool> OnVideoFinished;

	public static bool IsVideoAvailable (string zoneId) { return available; }

	public static void ShowVideoAd (string zoneId)
	{
		Console.WriteLine ("(an AdColony video plays)");
		OnVideoFinished (true);
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) { loaded = true; }

		public bool IsLoaded () { return loaded; }

		public void Show () { Console.WriteLine ("(the interstitial ad shows)"); }
	}
}

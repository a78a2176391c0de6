// Stand-ins for the ad SDKs (Unity Ads, Heyzap, AdBuddiz, Google Mobile Ads) and the EasyRoads3D
// road asset, which no registry here serves. Each ad call prints one line naming it and shows
// nothing; the scripts only name the road asset's namespace.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId, bool testMode) => Engine.Out("ad: Advertisement.Initialize");

		public static void Show() => Engine.Out("ad: Advertisement.Show");

		public static void Show(string zoneId, object options) => Engine.Out("ad: Advertisement.Show");
	}
}

namespace EasyRoads3D
{
	// A namespace is seen from another assembly only through a type in it.
	internal static class RoadAsset
	{
	}
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Engine.Out("ad: HZInterstitialAd.show");
}

public static class AdBuddizBinding
{
	public static void ShowAd() => Engine.Out("ad: AdBuddizBinding.ShowAd");
}

public static class GoogleMobileAdsDemoScript
{
	public static void HideBanner() => Engine.Out("ad: GoogleMobileAdsDemoScript.HideBanner");
}

// Stand-in for the ad service: prints what would be shown and keeps whether the banner is up.
// No real ads.
using UnityEngine;

public static class AdsManager {

	public static bool bannerShown;

	public static void ShowBanner () {
		bannerShown = true;
		Engine.Log ("ad: banner shown");
	}

	public static void HideBanner () {
		bannerShown = false;
		Engine.Log ("ad: banner hidden");
	}

	public static void ShowAdmobInterstitial () {
		Engine.Log ("ad: interstitial shown");
	}
}

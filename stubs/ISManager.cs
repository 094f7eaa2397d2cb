// Stand-in for the ad service's face (ISManager): an interstitial is ready once loaded, a rewarded
// video is available; both report watched. A test may make either unavailable or failed.
using System;

public static class ISManager {
	/// <summary>Test switches.</summary>
	public static bool rewardedAvailable = true;
	public static bool interstitialAvailable = true;
	public static bool adsFail;
	static bool interstitialLoaded;

	public static void LoadInterstitial() { interstitialLoaded = interstitialAvailable; }

	public static bool CanShowInterstitialVideo(string placement) { return interstitialLoaded; }

	public static void ShowInterstitialAd(string placement, Action<bool> onClosed) {
		interstitialLoaded = false;
		onClosed(!adsFail);
	}

	public static bool CanShowRewardVideo(string placement) { return rewardedAvailable; }

	public static void ShowVideoAd(string placement, Action<bool> onClosed) { onClosed(!adsFail); }
}

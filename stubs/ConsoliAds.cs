// Stand-in for the ad, purchase and sign-in SDK (outside code): nothing is shown or bought. Each call
// is recorded in Host.Log; a purchase always answers unpaid.
using System;
using UnityEngine;

// The SDK's namespaces that the scripts name and take nothing from: a namespace of another assembly
// is seen only through a type in it.
namespace ConsoliDLL { internal class Empty {} }
namespace Stores { internal class Empty {} }
namespace com.ootii.Messages { internal class Empty {} }

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public static event Action onRewardedVideoAdCompletedEvent;

	public void ShowBanner (int sceneIndex) { Host.Record("ShowBanner " + sceneIndex); }
	public void HideBanner () { Host.Record("HideBanner"); }
	public void ShowInterstitial (int sceneIndex) { Host.Record("ShowInterstitial " + sceneIndex); }
	public void LogScreen (string screenName) { Host.Record("LogScreen " + screenName); }

	/// <summary>What the ad network does when a user has watched a rewarded video to its end.</summary>
	public void CompleteRewardedVideo () {
		Host.Record("RewardedVideoCompleted");
		if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
	}
}

public static class ConsoliPELDERIXUtills {
	public enum ADS_POSITION { MAINMENU, GAMEPLAY, PAUSE }

	public static void showBanner () { Host.Record("showBanner"); }
	public static void hideBanner () { Host.Record("hideBanner"); }
	public static void showExitAd () { Host.Record("showExitAd"); }
	public static void showRewardedVideo () { Host.Record("showRewardedVideo"); }
	public static void showAd (int position) { Host.Record("showAd " + (ADS_POSITION)position); }
	public static void logScreen (string screenName) { Host.Record("logScreen " + screenName); }
	public static void sendFeedbackEmail () { Host.Record("sendFeedbackEmail"); }
	public static void openRateApp () { Host.Record("openRateApp"); }
}

/// <summary>Sign-in and its screens: the request is recorded, nothing is shown.</summary>
public static class GooglePlayCenterWrapper {
	public static void showAcievements () { Host.Record("showAcievements"); }
	public static void showLeaderboard (string leaderboardId) { Host.Record("showLeaderboard " + leaderboardId); }
}

public interface IGSSInAppPurchases {
	void PurchaseSuccessful (string sku);
	void PurchaseFailed (string sku);
}

public static class PELDERIXInAppPurchases {
	/// <summary>Unpaid, always: the listener hears PurchaseFailed.</summary>
	public static void PurchaseItem (string sku, IGSSInAppPurchases listener) {
		Host.Record("PurchaseItem " + sku);
		listener.PurchaseFailed(sku);
	}
}

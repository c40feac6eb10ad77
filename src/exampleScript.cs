/*
 * Exercises the game's ad, analytics, in-app purchase and Google Play Games wrappers, each method
 * passing straight through to a static call. While the component is alive it listens for the
 * rewarded-video completion event. Purchase results arrive through the IGSSInAppPurchases
 * interface.
 */
using UnityEngine;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases {
	bool purchaseSuccess;

	void Start() {
		//registering for Ad in App rewarded Video Ad Completed.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}

	/// <summary>
	/// Pairs with the subscription in Start; otherwise the static event would keep calling this
	/// component after it is destroyed.
	/// </summary>
	void OnDestroy() {
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
	}

	public void purchaseIAppItem()
	{
		// Passing this as the listener routes the result to PurchaseSuccessful or PurchaseFailed
		// below.
		PELDERIXInAppPurchases.PurchaseItem("com.pelderix.head.shooter.american.city.sniper.coin_pack1",this);
	}

	public void showBanner()
	{
		Debug.Log("Showing Banner.");
		ConsoliPELDERIXUtills.showBanner();
	}

	public void hideBanner()
	{
		Debug.Log("Hiding Banner.");
		ConsoliPELDERIXUtills.hideBanner();

	}

	public void showExitAd()
	{
		ConsoliPELDERIXUtills.showExitAd();
		// Shows the exit ad and logs a screen view under the same name.
		ConsoliPELDERIXUtills.logScreen("showExitAd");
	}

	public void showRewardedVideo()
	{
		ConsoliPELDERIXUtills.showRewardedVideo();
	}

	public void showPauseAd()
	{
		// The ad position enum is cast to int because showAd takes an integer slot.
		ConsoliPELDERIXUtills.showAd((int)ConsoliPELDERIXUtills.ADS_POSITION.PAUSE);
	}

	public void showGamePlayAd()
	{
		ConsoliPELDERIXUtills.showAd((int)ConsoliPELDERIXUtills.ADS_POSITION.GAMEPLAY);
	}

	public void showMainMenu()
	{
		ConsoliPELDERIXUtills.showAd((int)ConsoliPELDERIXUtills.ADS_POSITION.MAINMENU);
	}

	public void logEvent()
	{
		ConsoliPELDERIXUtills.logScreen("testScene");
	}

	public void sendFeedbackEmail()
	{
		ConsoliPELDERIXUtills.sendFeedbackEmail();
	}

	public void rateApp()
	{
		ConsoliPELDERIXUtills.openRateApp();
	}

	//Google PLay Game Center (GPGC) Related Functions
	public void showAcievements()
	{
		GooglePlayCenterWrapper.showAcievements();
	}

	public void showLeaderboard()
	{
		GooglePlayCenterWrapper.showLeaderboard(string.Empty);
	}

	//IGSSInAppPurchases interface functions.
	public void PurchaseSuccessful(string sku)
	{
		// Only a successful purchase sets this flag; a failed one leaves it unchanged.
		purchaseSuccess = true;
		Debug.Log("Purchase Success with SKU::" + sku);
	}

	public void PurchaseFailed(string sku)
	{
		Debug.Log("Purchase Cancelled with SKU::" + sku);
	}

	//Rewarded Video Ad Compelted Event Receiver. User shall be rewarded Here.
	public void onRewardedVideoAdCompleted()
	{
		Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
	}

	//GooglePlayCenterWrapper signin accept and reject function
	public void signinSuccess()
	{
		Debug.Log("Google Game Center SIgned in Success Client.");
	}
	public void signinFail()
	{
		Debug.Log("Google Game Center SIgned in FAIL Client.");
	}
}

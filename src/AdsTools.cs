/*
 * Interstitial and rewarded video ads through the ads service. An interstitial that closes
 * sends the level on (levelMain.nextLevelAfterAd); a rewarded video watched to the end unlocks
 * a skin (type 1) or skips the level (type 2).
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdsTools {

	public static SkinMenu skinMenu;
	public static LevelMain levelMain;

	private const string interstitialPlacementId = "video";
	private const string rewardedPlacementId = "rewardedVideo";
	private const float adsInterval = 120f;

	public static void loadInterstitialAd() {
		if (HomeMenu.isPremium) {
			return;
		}
		Advertisement.Load(interstitialPlacementId);
	}

	// True when an ad is shown; no ad for premium players or when none is ready.
	public static bool showInterstitialAd() {
		if (HomeMenu.isPremium || !Advertisement.IsReady(interstitialPlacementId)) {
			return false;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = handleInterstitialResult;
		Advertisement.Show(interstitialPlacementId, options);
		return true;
	}

	private static void handleInterstitialResult(ShowResult result) {
		if (levelMain != null) {
			LevelMain lm = levelMain;
			levelMain = null;
			lm.nextLevelAfterAd();
		}
	}

	public static bool checkIfTimeForAds() {
		if (LoadSave.lastAdTime < 0) {
			return true;
		}
		return Time.realtimeSinceStartup - LoadSave.lastAdTime >= adsInterval;
	}

	public static void ShowRewardedAd(int type, int index) {
		if (!Advertisement.IsReady(rewardedPlacementId)) {
			Advertisement.Load(rewardedPlacementId);
		}
		if (!Advertisement.IsReady(rewardedPlacementId)) {
			Debug.Log("Rewarded video is not ready");
			return;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult result) => handleRewardedResult(result, type, index);
		Advertisement.Show(rewardedPlacementId, options);
	}

	private static void handleRewardedResult(ShowResult result, int type, int index) {
		if (result != ShowResult.Failed) {
			LoadSave.saveLastAdTimeNow();
		}
		if (result != ShowResult.Finished) {
			Debug.Log("Rewarded video not finished: " + result);
			return;
		}
		if (type == 1 && skinMenu != null) {
			skinMenu.skinUnlock(index);
		}
		if (type == 2 && levelMain != null) {
			levelMain.skipLevel();
		}
	}
}

/*
 * Shares a screenshot together with a localized message: share subscribes shareShow and then
 * requests a screenshot, and shareShow unsubscribes itself before sharing.
 */
using UnityEngine;
using AppAdvisory.SharingSystem;

public class SocialTools : MonoBehaviour {

	public static void share(string link) {
		VSSHARE.OnScreenshotTaken += shareShow;
		VSSHARE.DOTakeScreenShot();
	}
	
	public static void shareShow(Texture2D tex) {           
		// Removing the handler first keeps later screenshots from starting another share.
		VSSHARE.OnScreenshotTaken -= shareShow;
		string linkMarket = "https://play.google.com/store/apps/details?id=net.mivodor.billiardadventures";
		VSSHARE.DOShareScreenshot(Local.tr("share_text_start") + linkMarket + Local.tr("share_text_end"));
	}
}

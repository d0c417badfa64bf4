/*
 * Runs the skin selection screen. Arrow clicks cycle currentSkinIndex through totalSkins entries,
 * and each change swaps the material on the preview Sphere and rewrites the lock, title, button
 * and star UI from GameData prices and the saved star count. Selecting an unlocked skin saves it,
 * closes the canvas and shows an interstitial ad. A locked skin that is affordable at the discount
 * price instead opens a rewarded-video request, whose yes path hands this menu to AdsTools. Update
 * eases the skin camera's field of view between 40 and 60, depending on whether the chest is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinMenu : MonoBehaviour
{

    /// <summary>
    /// The skin index being browsed; only skinSelect or skinUnlock make it the saved index that
    /// LevelMain uses.
    /// </summary>
    public int currentSkinIndex;
    /// <summary>
    /// Audio source of _MENU_MAIN, refreshed by the click handlers; showSkinUnlockAdRequest and the
    /// ad buttons reuse whatever was stored last.
    /// </summary>
    private AudioSource mainMenuAs;
    public AudioClip buttonClick;
    private GameObject playerMainMenuBall;
    private GameObject skinCam;
    private GameObject skinChest;
    /// <summary>
    /// Number of skins; the last index, 10, hides the select and unlock-all buttons and cannot be
    /// selected.
    /// </summary>
    private int totalSkins = 11;
    /// <summary>
    /// Target and current field of view for the preview camera, kept between 40 and 60 by Update.
    /// </summary>
    private float skinCamTargetFov = 40f;
    private float skinCamCurrentFov = 40f;

    public void skinLeftClick ()
    {
        skinChange (-1);
        mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
    }

    public void skinRightClick ()
    {
        skinChange (1);
        mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
    }

    public void skinChange (int dir)
    {

        currentSkinIndex += dir;
        // Wraps at both ends: going left from 0 gives 10, and going right from 10 gives 0.
        if (currentSkinIndex < 0) {
            currentSkinIndex = totalSkins - 1;
        }
        if (currentSkinIndex > totalSkins - 1) {
            currentSkinIndex = 0;
        }
        updateSkinInfo ();
    }

    public void updateSkinInfo ()
    {
        playerMainMenuBall = GameObject.Find ("Sphere");
        // SkinData.skins must hold a material for each index below totalSkins.
        playerMainMenuBall.GetComponent<Renderer> ().material = playerMainMenuBall.GetComponent<SkinData> ().skins [currentSkinIndex];
        updateSkinDesc (currentSkinIndex);
    }

    public void updateSkinDesc (int skinIndex)
    {

        int starsCollected = LoadSave.loadCollectedStars ();
        int starsNeedToUnlock = GameData.skinUnlockPrice [skinIndex];
        int starsNeedToUnlockDiscount = GameData.skinUnlockPriceDiscount [skinIndex];
        bool showUnlockedSkin = false;
        // A skin counts as unlocked when the saved star total reaches its full price or when it
        // was unlocked and saved earlier; for example, 25 stars against a price of 20 unlocks it.
        if (starsCollected >= starsNeedToUnlock) {
            showUnlockedSkin = true; 
        } else if (LoadSave.loadUnlockedSkin (skinIndex) == 1) {
            showUnlockedSkin = true; 
        }

        if (showUnlockedSkin) {
            // Scaling to zero hides the lock and chest without deactivating them, so
            // GameObject.Find can still reach them later.
            GameObject.Find ("skin_lock").transform.localScale = new Vector3 (0, 0, 0);
            GameObject.Find ("skin_chest").transform.localScale = new Vector3 (0, 0, 0);
            GameObject.Find ("skin_title").GetComponent<Text> ().text = Local.tr ("skin_" + skinIndex + "_title");
            GameObject.Find ("SkinSelectBtn").GetComponentInChildren<Text> ().text = Local.tr ("select");
            GameObject.Find ("SkinSelectBtn").GetComponent<Button> ().enabled = true;
        } else {
            GameObject.Find ("skin_lock").transform.localScale = new Vector3 (1, 1, 1);
            GameObject.Find ("skin_chest").transform.localScale = new Vector3 (1, 1, 1);
            string translatedText = Local.tr ("collect_stars_unlock");
            // {N} in the localized text is replaced by the full price.
            translatedText = translatedText.Replace ("{N}", starsNeedToUnlock.ToString ());
            GameObject.Find ("skin_title").GetComponent<Text> ().text = translatedText;
            translatedText = Local.tr ("unlock_for");
            translatedText = translatedText.Replace ("{N}", starsNeedToUnlockDiscount.ToString ());
            GameObject.Find ("SkinSelectBtn").GetComponentInChildren<Text> ().text = translatedText; 
            // The discount price decides whether the button works; for example, 8 stars against 12
            // disables it and shows a red 8/12.
            if (starsCollected < starsNeedToUnlockDiscount) {
                GameObject.Find ("SkinSelectBtn").GetComponent<Button> ().enabled = false;
                GameObject.Find ("SkinSelectBtn").GetComponentInChildren<Text> ().text = "<color=#ff0000ff>" + LoadSave.loadCollectedStars ().ToString () + "/" + starsNeedToUnlockDiscount.ToString () + "</color>";
            } else
                GameObject.Find ("SkinSelectBtn").GetComponent<Button> ().enabled = true;
        }
        GameObject.Find ("skin_desc").GetComponent<Text> ().text = Local.tr ("skin_" + skinIndex + "_desc");
        // Each of the three rows gets its star count from GameData.skinStarsData.
        updateStars (1, GameData.skinStarsData [skinIndex, 0]);   
        updateStars (2, GameData.skinStarsData [skinIndex, 1]);
        updateStars (3, GameData.skinStarsData [skinIndex, 2]);

        // For the last skin, both buttons bounce down to zero scale; for any other skin they grow
        // back to full size after 0.15 s.
        if (skinIndex >= totalSkins - 1) {
            
            LeanTween.scale (GameObject.Find ("SkinSelectBtn"), new Vector3 (0, 0, 0), 0.3f).setEase (LeanTweenType.easeOutBounce).setDelay (0.15f);
            LeanTween.scale (GameObject.Find ("SkinUnlockAllBtn"), new Vector3 (0, 0, 0), 0.3f).setEase (LeanTweenType.easeOutBounce).setDelay (0.15f);
        
        } else {
            
            LeanTween.scale (GameObject.Find ("SkinSelectBtn"), new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutBounce).setDelay (0.15f);
            LeanTween.scale (GameObject.Find ("SkinUnlockAllBtn"), new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutBounce).setDelay (0.15f);
       
        }

    }

    public void skinSelect ()
    {
        // The last skin cannot be selected, matching its hidden button.
        if (currentSkinIndex >= totalSkins - 1)
            return;
        
        int starsCollected = LoadSave.loadCollectedStars ();
        int starsNeedToUnlock = GameData.skinUnlockPrice [currentSkinIndex];
        int starsNeedToUnlockDiscount = GameData.skinUnlockPriceDiscount [currentSkinIndex];
        bool showUnlockedSkin = false;
        if (starsCollected >= starsNeedToUnlock) {
            showUnlockedSkin = true; 
        } else if (LoadSave.loadUnlockedSkin (currentSkinIndex) == 1) {
            showUnlockedSkin = true; 
        }

        // Premium players can select any skin, and the last-ad time is saved now as well.
        if (HomeMenu.isPremium) {
            LoadSave.saveLastAdTimeNow ();
            showUnlockedSkin = true;
        }

        // Saves the choice, makes it LevelMain's active skin, closes the canvas and shows an
        // interstitial ad. Otherwise, a skin affordable at the discount price opens the
        // rewarded-video request, and with fewer stars nothing happens.
        if (showUnlockedSkin == true) {   // unlocked skinned but want to change to better
            LoadSave.saveCurrentSkinIndex (currentSkinIndex);
            LevelMain.skinIndex = currentSkinIndex;
            GameObject.Find ("SkinCanvas").SetActive (false);
            AdsTools.showInterstitialAd ();

        } else if (starsCollected >= starsNeedToUnlockDiscount) {
            // show unlock skin ad request
            showSkinUnlockAdRequest ();
        }
    }

    public void showSkinUnlockAdRequest ()
    {
        // Uses the cached mainMenuAs, so a click handler must have set it first; selectSkinClick
        // does so before it reaches skinSelect.
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        // The request panel, its text and both buttons are shown and hidden together by scaling
        // between 1 and 0.
        GameObject.Find ("panel_video_ad_req").transform.localScale = new Vector3 (1, 1, 1);
        GameObject.Find ("skin_video_ad_request_text").transform.localScale = new Vector3 (1, 1, 1);
        GameObject.Find ("skin_ad_yes").transform.localScale = new Vector3 (1, 1, 1);
        GameObject.Find ("skin_ad_no").transform.localScale = new Vector3 (1, 1, 1);
    }

    public void adNoClick ()
    {
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        GameObject.Find ("panel_video_ad_req").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_video_ad_request_text").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_ad_yes").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_ad_no").transform.localScale = new Vector3 (0, 0, 0);
    }

    public void adYesClick ()
    {
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        GameObject.Find ("panel_video_ad_req").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_video_ad_request_text").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_ad_yes").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_ad_no").transform.localScale = new Vector3 (0, 0, 0);
        // Stores this menu in AdsTools before requesting the rewarded ad for the browsed skin.
        AdsTools.skinMenu = this;
        AdsTools.ShowRewardedAd (1, currentSkinIndex);    // 1 - unlock skin ad event type
    }

    /// <summary>
    /// Saves the skin as both unlocked and current, makes it LevelMain's active skin, and switches
    /// the UI to the unlocked state with the chest and lock hidden.
    /// </summary>
    public void skinUnlock (int skinIndex)
    {
        LoadSave.saveUnlockedSkin (skinIndex);
        GameObject.Find ("skin_lock").transform.localScale = new Vector3 (1, 1, 1);
        GameObject.Find ("skin_chest").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_lock").transform.localScale = new Vector3 (0, 0, 0);
        GameObject.Find ("skin_title").GetComponent<Text> ().text = Local.tr ("skin_" + skinIndex + "_title");
        GameObject.Find ("SkinSelectBtn").GetComponentInChildren<Text> ().text = Local.tr ("select");
        GameObject.Find ("SkinSelectBtn").GetComponent<Button> ().enabled = true;
        LoadSave.saveCurrentSkinIndex (skinIndex);
        LevelMain.skinIndex = skinIndex;        
    }

    /// <summary>
    /// Sets the three star images of one row, named skin_star_&lt;row&gt;_&lt;1..3&gt;. With stars
    /// = 2, stars 1 and 2 get enabledImage and star 3 gets disabledImage.
    /// </summary>
    public void updateStars (int row, int stars)
    {
        GameObject star;
        for (int i = 0; i < 3; i++) {
            star = GameObject.Find ("skin_star_" + (row) + "_" + (i + 1));
            if (i < stars) {
                star.GetComponent<Image> ().sprite = star.GetComponent<SkinInfoStar> ().enabledImage;
            } else {
                star.GetComponent<Image> ().sprite = star.GetComponent<SkinInfoStar> ().disabledImage;
            }
        }
    }

    public void selectSkinClick ()
    {
        mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        skinSelect ();
    }

    public void backSkinClick ()
    {
        mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        // Hiding the chest lets Update ease the camera back to 40.
        GameObject.Find ("skin_chest").transform.localScale = new Vector3 (0, 0, 0);

        //revert skin index
        GameObject playerMainMenuBall = GameObject.Find ("Sphere");
        // Restores the preview to the skin LevelMain uses, discarding any browsing that was not
        // confirmed.
        playerMainMenuBall.GetComponent<Renderer> ().material = playerMainMenuBall.GetComponent<SkinData> ().skins [LevelMain.skinIndex];

        GameObject.Find ("SkinCanvas").SetActive (false);
    }

    // Use this for initialization
    public void Start ()
    {
        // Browsing starts from the saved skin.
        currentSkinIndex = LoadSave.loadCurrentSkinIndex ();
    }
	
    // Update is called once per frame
    public void Update ()
    {
        if (skinCam == null)
            skinCam = GameObject.Find ("SkinCamera");
        if (skinChest == null)
            skinChest = GameObject.Find ("skin_chest");
        // zoom camera to chest fot better effect
        if (skinChest.transform.localScale.magnitude <= 0.1f) {
            // A hidden chest (scale magnitude of 0.1 or less) targets 40 degrees, and a visible
            // chest targets 60.
            skinCamTargetFov = 40f;
        } else {
            skinCamTargetFov = 60f;
        }
        // Moves 50 degrees per second toward the target, so 40 to 60 takes 0.4 s, and clamps to
        // the 40–60 range so the value stops at the target.
        if (skinCamCurrentFov < skinCamTargetFov) {
            skinCamCurrentFov += Time.deltaTime * 50f;
            if (skinCamCurrentFov > 60f)
                skinCamCurrentFov = 60f;
        }
        if (skinCamCurrentFov > skinCamTargetFov) {
            skinCamCurrentFov -= Time.deltaTime * 50f;
            if (skinCamCurrentFov < 40f)
                skinCamCurrentFov = 40f;
        }
        skinCam.GetComponent<Camera> ().fieldOfView = skinCamCurrentFov;
    }

    public void unlockAllClick ()
    {
        mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
        mainMenuAs.PlayOneShot (buttonClick, SoundManager.getFinalSoundVol (SoundManager.vsButtonClick));
        // Opens the premium window through the static reference that PremiumWindow sets in Start.
        PremiumWindow.premCanvas.SetActive (true);
    }
}

/*
 * Runs the game's home menu in a Unity scene. Start reads the saved language, skin, latest level
 * and settings from LoadSave, caches scene objects found by name, fills labels through Local.tr,
 * collapses hidden panels to zero scale with LeanTween, pops the main buttons in, and signs in to
 * Google Play Games. Public handlers wired to UI buttons open the skin, options, play and help
 * panels by activating canvases and growing their elements from scale zero, or flip a stored
 * on/off or language value and refresh its label. Most handlers read fields that only Start fills,
 * so Start must run before they are clicked. Static fields such as isPremium, iap, MainCam and
 * langChanged stay reachable from other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SocialPlatforms;

public class HomeMenu : MonoBehaviour
{

	public const int ANDR_BUILD_GP = 1;
	
	public const int ANDR_BUILD_AMZ = 2;
	
	/// <summary>
	/// Const equal to ANDR_BUILD_GP, so its value is 1; a const is inlined wherever it is read.
	/// </summary>
	public const int ANDR_BUILD = ANDR_BUILD_GP;
	
/// <summary>
/// Cached scene references, filled by GameObject.Find in Start; they are null before Start and stay
/// null if no active object has that name.
/// </summary>
GameObject backButtonObj;
	GameObject TextSoundVolumeObj;
	GameObject TextMusicVolumeObj;
	GameObject TextLanguageTxtObj;
	GameObject HelpTxtObj;
	
	GameObject playButtonBtn;
	GameObject optionsButtonBtn;
	GameObject helpButtonBtn;
	GameObject exitButtonBtn;
	
	GameObject backButtonPlayBtn;
	GameObject arenaButtonBtn;
	
	GameObject chooseLevelObj;
	GameObject btnLeftObj;
	GameObject btnRightObj;
	
	// skin
	GameObject skinCanvas;
	/// <summary>
	/// Found in Start while SkinCanvas is still active, because GameObject.Find only returns active
	/// objects; these lookups must stay above skinCanvas.SetActive(false).
	/// </summary>
	GameObject skinBtnLeft;
	GameObject skinBtnRight;
	GameObject skinTitle;
	GameObject skinMassText;
	GameObject skinSpeedStartText;
	GameObject skinPowerText;
	/// <summary>
	/// Nine stars in three rows of three, which skinClick grows to 0.4 scale in a staggered wave.
	/// </summary>
	GameObject skinStar1_1;
	GameObject skinStar1_2;
	GameObject skinStar1_3;
	
	GameObject skinStar2_1;
	GameObject skinStar2_2;
	GameObject skinStar2_3;
	
	GameObject skinStar3_1;
	GameObject skinStar3_2;
	GameObject skinStar3_3;
	GameObject skinDesc;
	GameObject skinPreview;
	GameObject skinSelectBtn;
	GameObject skinBackBtn;
	GameObject btnUnlockSkinAll;
	GameObject btnUnlockLevelAll;
	
	
	/// <summary>
	/// Six objects named lsb1 to lsb6 that playClick collapses, registers with Tweens and then pops
	/// in one after another.
	/// </summary>
	GameObject lsb1Obj;
	GameObject lsb2Obj;
	GameObject lsb3Obj;
	GameObject lsb4Obj;
	GameObject lsb5Obj;
	GameObject lsb6Obj;
	
	/// <summary>
	/// Public, but Start overwrites all four with GameObject.Find results, so any value set in the
	/// Inspector is replaced.
	/// </summary>
	public GameObject MusicBtnOff;
	public GameObject SoundBtnOff;
	public GameObject HelpBtnOff;
	
	GameObject btnSh;
	
	public GameObject LanguageEn;
	
	GameObject playerMainMenuBall;
	GameObject btnSelectSkin;
	
	/// <summary>
	/// Clips set in the Inspector; buttonClick is played by most handlers through mainMenuAs.
	/// </summary>
	public AudioClip buttonClick;
	public AudioClip menuTheme;

	/// <summary>
	/// Public, but Start reassigns it to the AudioSource on _MENU_MAIN; it plays click sounds only,
	/// while menu music plays on the Main Camera's AudioSource.
	/// </summary>
	public AudioSource mainMenuAs;
	
	/// <summary>
	/// Static and set in Start, so other scripts can read the menu camera through the class.
	/// </summary>
	public static Camera MainCam = null;
	
	/// <summary>
	/// Static, so Start fills it only while it is still null; a value already set by an earlier
	/// Start is kept.
	/// </summary>
	public static IAPManager iap;
	/// <summary>
	/// Reloaded from LoadSave on each Start; when true, skinClick and playClick move the unlock-all
	/// buttons far off screen.
	/// </summary>
	public static bool isPremium = false;
	
	/// <summary>
	/// One-shot flag so Update sets the music volume once, on its first frame.
	/// </summary>
	bool isMenuInit = false;
	
	/// <summary>
	/// Set to true by langSwitch and not reset anywhere in this class.
	/// </summary>
	public static bool langChanged = false;
	
	/// <summary>
	/// Help page index, wrapped by the left and right handlers within 0 to 9, which gives ten
	/// pages.
	/// </summary>
	int currentHelpPage = 0;
	int minHelpPage = 0;
	int maxHelpPage = 9;
	
	
		
	void Start ()
	{
		// Caps rendering at 30 frames per second.
		Application.targetFrameRate = 30;
		
		// Loads the language before any Local.tr call below, so every label set in Start comes out
		// in the saved language.
		Local.lng = LoadSave.loadLanguage();
		
		// Must run before the skins array is indexed with this value further down.
		LevelMain.skinIndex = LoadSave.loadCurrentSkinIndex();
		
		// SET LEVELS PAGE
		
		string latestLevel = PlayerPrefs.GetString ("latest_level", "0");
		
		// The key defaults to "0" when absent; any stored value that is not an integer string
		// makes int.Parse throw a FormatException and ends Start here.
		int currentLevelInt = int.Parse(latestLevel);
		
		// The static currentPage lets the play menu open on the page that holds the latest level.
		int currentPageInt = LoadSave.getPageByLevelNumber(currentLevelInt);
		
		LoadSave.currentPage = currentPageInt;
		
		LoadSave.loadLevels(LoadSave.currentPage);
		
		
		
		// TEXT & COMPONENT START

			backButtonObj = GameObject.Find("BackButton");
			TextSoundVolumeObj = GameObject.Find("TextSoundVolume");
			TextMusicVolumeObj = GameObject.Find("TextMusicVolume");
			TextLanguageTxtObj = GameObject.Find("TextLanguage");
			HelpTxtObj = GameObject.Find ("TextHelp");
		
			playButtonBtn = GameObject.Find("PlayButton");
			optionsButtonBtn = GameObject.Find("OptionsButton");
			helpButtonBtn = GameObject.Find("HelpButton");
			exitButtonBtn = GameObject.Find("ExitButton");
		
			backButtonPlayBtn = GameObject.Find("btn_back");
			arenaButtonBtn = GameObject.Find("btn_arena");
			chooseLevelObj = GameObject.Find("chooseLevel");
			
			btnUnlockLevelAll = GameObject.Find("LevelUnlockAllBtn");
			
			playerMainMenuBall = GameObject.Find("Sphere");
		
			// Each of these chained calls needs its object to have been found above, or it throws
			// a NullReferenceException.
			Text playButtonText = playButtonBtn.GetComponentInChildren<Text>();
			Text optionsButtonText = optionsButtonBtn.GetComponentInChildren<Text>();
			Text helpButtonText = helpButtonBtn.GetComponentInChildren<Text>();
			Text exitButtonText = exitButtonBtn.GetComponentInChildren<Text>();
		
			Text backButtonText = backButtonObj.GetComponentInChildren<Text>();
			Text textSoundVolumeText = TextSoundVolumeObj.GetComponent<Text>();
			Text textMusicVolumeText = TextMusicVolumeObj.GetComponent<Text>();
			
			Text textLanguageText = TextLanguageTxtObj.GetComponent<Text>();
		
			Text backButtonPlayText = backButtonPlayBtn.GetComponentInChildren<Text>();
			Text arenaButtonText = arenaButtonBtn.GetComponentInChildren<Text>();
		
			Text chooseLevelText = chooseLevelObj.GetComponent<Text>();
		
			Text helpTxt = HelpTxtObj.GetComponent<Text>();
		
			
			btnLeftObj = GameObject.Find("btn_left");
			btnRightObj = GameObject.Find("btn_right");
		
			lsb1Obj = GameObject.Find("lsb1");
			lsb2Obj = GameObject.Find("lsb2");
			lsb3Obj = GameObject.Find("lsb3");
			lsb4Obj = GameObject.Find("lsb4");
			lsb5Obj = GameObject.Find("lsb5");
			lsb6Obj = GameObject.Find("lsb6");
		
			btnUnlockLevelAll.GetComponentInChildren<Text>().text = Local.tr("unlock_all");
		
			// A zero-duration tween to scale zero collapses options and play-panel objects at
			// startup; optionsClick and playClick grow them back from zero.
			LeanTween.scale(backButtonObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(btnLeftObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(btnRightObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
			LeanTween.scale(lsb1Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(lsb2Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(lsb3Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(lsb4Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(lsb5Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(lsb6Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			
			LeanTween.scale(TextSoundVolumeObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(TextMusicVolumeObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(TextLanguageTxtObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
			LeanTween.scale(backButtonPlayBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(arenaButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(chooseLevelObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
			LeanTween.scale(btnUnlockLevelAll, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
			playButtonText.text = Local.tr("play");
			optionsButtonText.text = Local.tr("options");
			helpButtonText.text = Local.tr("help");
			exitButtonText.text = Local.tr("exit");
		
			backButtonText.text = Local.tr("back");
			textSoundVolumeText.text = Local.tr("text_sound_volume");
			textMusicVolumeText.text = Local.tr("text_music_volume");
		
			backButtonPlayText.text = Local.tr("back");
		
			arenaButtonText.text = Local.tr("arena");
			
			chooseLevelText.text = Local.tr("choose_level");
			
			textLanguageText.text = Local.tr("language");
		
			helpTxt.text = Local.tr("help");
			// These public fields are replaced here, before the collapse tweens below use them.
			MusicBtnOff = GameObject.Find("MusicBtnOff");
			SoundBtnOff = GameObject.Find("SoundBtnOff");
			HelpBtnOff = GameObject.Find("HelpBtnOff");
			LanguageEn = GameObject.Find("LanguageEn");
		
		
		LeanTween.scale(MusicBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(SoundBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(LanguageEn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(HelpBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
		// The stored value is also the localization key, so the label for a saved "off" is
		// whatever Local.tr("off") returns; the same holds for the language code and the help
		// setting.
		string currentSetting = LoadSave.loadMusic();
		string settingText = Local.tr(currentSetting);
		MusicBtnOff.GetComponentInChildren<Text>().text = settingText;
		
		currentSetting = LoadSave.loadSound();
		settingText = Local.tr(currentSetting);
		SoundBtnOff.GetComponentInChildren<Text>().text = settingText;
		
		currentSetting = LoadSave.loadLanguage();
		settingText = Local.tr(currentSetting);
		LanguageEn.GetComponentInChildren<Text>().text = settingText;
		
		currentSetting = LoadSave.loadHelp();
		settingText = Local.tr(currentSetting);
		HelpBtnOff.GetComponentInChildren<Text>().text = settingText;
		
		mainMenuAs = GameObject.Find("_MENU_MAIN").GetComponent<AudioSource>();
		
		// START POSITIONS ON MENU
		LeanTween.scale(playButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(optionsButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(helpButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(exitButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(playButtonBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		LeanTween.scale(optionsButtonBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.6f);
		LeanTween.scale(helpButtonBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
		LeanTween.scale(exitButtonBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.8f);
		
		MainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		// Converts the sphere's world position to screen pixels.
		Vector3 bpos = MainCam.WorldToScreenPoint (GameObject.Find("Sphere").transform.position);
		
		// Puts the select button above the ball by Screen.height / 4.5; on a 1920-pixel-tall
		// screen that is about 426.7 pixels.
		GameObject.Find ("ball_select_btn").transform.position = new Vector3(bpos.x, bpos.y + (Screen.height / 4.5f), 0f);
		
		// Shows collected over total stars, for example "12/60"; the skin canvas shows the same
		// pair.
		GameObject.Find ("main_score_text").GetComponent<Text> ().text = LoadSave.loadCollectedStars ().ToString () + "/" + LoadSave.loadTotalStars().ToString();
		GameObject.Find ("main_score_text_skin").GetComponent<Text> ().text = LoadSave.loadCollectedStars ().ToString () + "/" + LoadSave.loadTotalStars().ToString();
		
		// Aims the skin camera at the sphere.
		GameObject.Find("SkinCamera").transform.LookAt( GameObject.Find("Sphere").transform.position);
		
		btnSh = GameObject.Find("social_sh");
		
		LeanTween.scale(btnSh, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		// The social button appears last, after 1.4 s, behind the trophy and star images at 1 s
		// and the leaderboard image at 1.2 s.
		LeanTween.scale(btnSh, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1.4f);
		
		LeanTween.scale(GameObject.Find("trophy_image"), new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		// The images settle at 0.8 scale (0.5 for the star image below) instead of 1.
		LeanTween.scale(GameObject.Find("trophy_image"), new Vector3(0.8f, 0.8f, 0.8f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);
		
		LeanTween.scale(GameObject.Find("leaderboard_image"), new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(GameObject.Find("leaderboard_image"), new Vector3(0.8f, 0.8f, 0.8f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
		
		LeanTween.scale(GameObject.Find("home_star_image"), new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(GameObject.Find("home_star_image"), new Vector3(0.5f, 0.5f, 0.5f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);
		
		LeanTween.scale(GameObject.Find("main_score_text"), new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(GameObject.Find("main_score_text"), new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);
		
		
		// Looked up while active, because it is deactivated further down and GameObject.Find would
		// then miss it.
		skinCanvas = GameObject.Find("SkinCanvas");
		
			skinBtnLeft = GameObject.Find("skin_btn_left");
			skinBtnRight = GameObject.Find("skin_btn_right");
			
			skinTitle = GameObject.Find("skin_title");
			skinMassText = GameObject.Find("skin_mass");
			skinSpeedStartText = GameObject.Find("skin_speed_start");
			skinPowerText = GameObject.Find("skin_power");
			
			skinStar1_1 = GameObject.Find ("skin_star_1_1");
			skinStar1_2 = GameObject.Find ("skin_star_1_2");
			skinStar1_3 = GameObject.Find ("skin_star_1_3");
		
			skinStar2_1 = GameObject.Find ("skin_star_2_1");
			skinStar2_2 = GameObject.Find ("skin_star_2_2");
			skinStar2_3 = GameObject.Find ("skin_star_2_3");
		
			skinStar3_1 = GameObject.Find ("skin_star_3_1");
			skinStar3_2 = GameObject.Find ("skin_star_3_2");
			skinStar3_3 = GameObject.Find ("skin_star_3_3");
		
			skinDesc = GameObject.Find("skin_desc");
			skinPreview = GameObject.Find("skin_preview");
			skinSelectBtn = GameObject.Find("SkinSelectBtn");
			skinBackBtn = GameObject.Find("SkinBackBtn");
			btnSelectSkin = GameObject.Find("ball_select_btn");
			btnUnlockSkinAll = GameObject.Find("SkinUnlockAllBtn");
		
		
		GameObject.Find ("skin_video_ad_request_text").GetComponent<Text> ().text = Local.tr ("watch_ad_to_unlock_ball");
		
		GameObject.Find ("skin_ad_yes").GetComponentInChildren<Text> ().text = Local.tr ("yes");
		
		GameObject.Find ("skin_ad_no").GetComponentInChildren<Text> ().text = Local.tr ("no");
		
		// The video-ad prompt is hidden by setting its scale to zero rather than deactivating it,
		// so later Find calls by name still reach it.
		GameObject.Find ("panel_video_ad_req").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find ("skin_video_ad_request_text").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find ("skin_ad_yes").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find ("skin_ad_no").transform.localScale = new Vector3(0f, 0f, 0f);
		
		btnSelectSkin.GetComponentInChildren<Text>().text = Local.tr("select_ball");
		
		LeanTween.scale(btnSelectSkin, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(btnSelectSkin, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);
		
		// Takes the material from SkinData.skins at the saved index; an index at or beyond the
		// array length throws IndexOutOfRangeException.
		playerMainMenuBall.GetComponent<Renderer>().material = playerMainMenuBall.GetComponent<SkinData>().skins[LevelMain.skinIndex];
		
		GameObject.Find("skin_chest").transform.localScale = new Vector3(0f, 0f, 0f);
		
		GameObject.Find("skin_mass").GetComponent<Text>().text = Local.tr("mass");
		GameObject.Find("skin_speed_start").GetComponent<Text>().text = Local.tr("speed_for_turn");
		GameObject.Find("skin_power").GetComponent<Text>().text = Local.tr("hit_power");
		
		// Texts for skin 0 are written first, then SkinMenu.updateSkinDesc is called with the
		// saved index.
		GameObject.Find("skin_title").GetComponent<Text>().text = Local.tr("skin_0_title");
		GameObject.Find("skin_desc").GetComponent<Text>().text = Local.tr("skin_0_desc");
		
		GameObject.Find("SkinBackBtn").GetComponentInChildren<Text>().text = Local.tr("back");
		GameObject.Find("SkinSelectBtn").GetComponentInChildren<Text>().text = Local.tr("select");
		
		btnUnlockSkinAll.GetComponentInChildren<Text>().text = Local.tr("unlock_all");
		
		GameObject.Find("_MENU_MAIN").GetComponent<SkinMenu>().updateSkinDesc(LevelMain.skinIndex);
		
		// Hidden by scale rather than SetActive(false), so helpClick can still find it by name and
		// show it again.
		GameObject.Find("main_menu_help_panel").transform.localScale = new Vector3(0f, 0f, 0f);
		
		string menuMusicSetting = LoadSave.loadMusic();
		
		// Only the exact value "off" pauses the music; any other stored value leaves the camera's
		// AudioSource as it is.
		if(menuMusicSetting == "off"){
			
			GameObject.Find("Main Camera").GetComponent<AudioSource>().Pause();
		}
		
		// Deactivated only after all of its children were found above; skinClick reactivates it.
		skinCanvas.SetActive(false);
		
		// Time.timeScale is static and keeps whatever value was set before this scene loaded, so
		// the menu resets it to normal speed.
		Time.timeScale = 1;
		
		//GPGS check
		
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// Sign-in completes asynchronously; the callback only logs the outcome, and nothing in
		// Start waits for it.
		Social.localUser.Authenticate( (bool success) => {
			
			if (success) {
				Debug.Log ("Auth ok " + Social.localUser.authenticated + " username " + Social.localUser.userName);
			} else {
				Debug.Log ("AUTH ERROR " + Social.localUser.authenticated + " username " + Social.localUser.userName);
			}
		});
		
		if(iap == null) {
			
			iap = GetComponent<IAPManager>();
		}
		
		// Read again on each Start so the static flag matches the saved purchase state.
		isPremium = LoadSave.loadPremium();
		
		Debug.Log("load purchased: " + LoadSave.loadPremium());
		
		Debug.Log("isPremium: " + isPremium);
		
	}
	
	void Update ()
	{
		
		// Sets the music volume from SoundManager on the first frame only, guarded by isMenuInit.
		if(!isMenuInit){
			
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = SoundManager.getMusicSoundVol (SoundManager.globMusicVol);
			isMenuInit = true;
		}
		
		
		// Escape is also what Unity reports for the Android back button, so either one closes the
		// application.
		if (Input.GetKeyDown (KeyCode.Escape)) {
					
					Application.Quit ();
		}
	}
	
	/// <summary>
	/// Opens the skin panel: it requests an interstitial ad, points SkinMenu at the saved skin,
	/// activates SkinCanvas, collapses every skin element and then grows each one back with its own
	/// delay.
	/// </summary>
	public void skinClick(){
		
		AdsTools.loadInterstitialAd ();
		
		// SkinMenu's current index starts at the skin in use, so browsing begins from it.
		GameObject.Find("_MENU_MAIN").GetComponent<SkinMenu>().currentSkinIndex = LevelMain.skinIndex;
		
		skinCanvas.SetActive(true);
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		
		LeanTween.scale(skinBtnLeft, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinBtnRight, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinTitle, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinMassText, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinSpeedStartText, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinPowerText, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinStar1_1, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar1_2, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar1_3, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinStar2_1, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar2_2, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar2_3, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinStar3_1, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar3_2, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinStar3_3, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinDesc, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinPreview, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinSelectBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale(skinBackBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		// The main-menu select button is collapsed and regrown along with the panel.
		LeanTween.scale(btnSelectSkin, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(btnUnlockSkinAll, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(skinBtnLeft, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(skinBtnRight, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		
		LeanTween.scale(skinTitle, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(skinMassText, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
		LeanTween.scale(skinSpeedStartText, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.3f);
		LeanTween.scale(skinPowerText, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.4f);
		
		// The star delays follow 0.2 + 0.1 × (row + column): star 1_1 starts at 0.4 s and star 3_3
		// at 0.8 s, a diagonal wave.
		LeanTween.scale(skinStar1_1, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.4f);
		LeanTween.scale(skinStar1_2, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		LeanTween.scale(skinStar1_3, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.6f);
		
		LeanTween.scale(skinStar2_1, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		LeanTween.scale(skinStar2_2, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.6f);
		LeanTween.scale(skinStar2_3, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
		
		LeanTween.scale(skinStar3_1, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.6f);
		LeanTween.scale(skinStar3_2, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
		LeanTween.scale(skinStar3_3, new Vector3(0.4f, 0.4f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.8f);
		
		LeanTween.scale(skinDesc, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.9f);
		LeanTween.scale(skinPreview, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(skinSelectBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(skinBackBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(btnSelectSkin, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		
		LeanTween.scale(btnUnlockSkinAll, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		
		if(isPremium){
			// For premium users only the position moves, to -1000, -1000 locally; the grow tween
			// above still runs on it.
			btnUnlockSkinAll.transform.localPosition = new Vector3(-1000f, -1000f, 0);
		}
		
		GameObject.Find("_MENU_MAIN").GetComponent<SkinMenu>().updateSkinDesc(LevelMain.skinIndex);
	}
	
	/// <summary>
	/// Maps a short type code to a link: the code "sh" passes its link to SocialTools.share, and
	/// every other code opens its link with Application.OpenURL.
	/// </summary>
	public void socialClick(string type){
		
		string url = string.Empty;
		
		switch(type){
			
			case "fb": url = "https://facebook.com/sample.game.page";
			break;
			
			case "tw": url = "https://twitter.com/SampleGamePage";
			break;
			
			case "vk": url = "https://vk.com/sample_game_page";
			break;
			
			case "in": url = "https://www.instagram.com/samplegamepage";
			break;
			
			case "sh": url = "https://google.com";
			break;
			
		}
		
		if(type != "sh"){
			Application.OpenURL (url);
			
		}else{
			
			SocialTools.share(url);
		}
	}
	
	/// <summary>
	/// Flips the saved music setting, so a stored "on" becomes "off" and any other value becomes
	/// "on". It then plays a click, starts or pauses the camera's music, and relabels the button.
	/// </summary>
	public void musicSwitch(){
		
		string setting = LoadSave.loadMusic ();
		
		if(setting == "on"){
			
			setting = "off";
			
		}else{
			
			setting = "on";
		}
		
		// Saved before the music source changes, so the stored value already matches what the
		// player hears.
		LoadSave.saveMusic(setting);
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		
		if(setting == "on"){
			
			// The volume is set again before Play, since Update set it only once at startup.
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = SoundManager.getMusicSoundVol (SoundManager.globMusicVol);
			GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
			
			
		}else{
			
			GameObject.Find("Main Camera").GetComponent<AudioSource>().Pause();
		}
		
		string settingText = Local.tr(setting);
		
		MusicBtnOff.GetComponentInChildren<Text>().text = settingText;
	}
	
	/// <summary>
	/// Flips the saved sound setting the same way as musicSwitch and relabels its button; no
	/// AudioSource is touched here.
	/// </summary>
	public void soundSwitch(){
		
		string setting = LoadSave.loadSound ();
		
		if(setting == "on"){
			
			setting = "off";
			
		}else{
			
			setting = "on";
		}
		
		LoadSave.saveSound(setting);
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		
		string settingText = Local.tr(setting);
		
		SoundBtnOff.GetComponentInChildren<Text>().text = settingText;
	}
	
	/// <summary>
	/// Flips the saved help setting, treating any value other than "on" as off, and relabels its
	/// button.
	/// </summary>
	public void helpSwitch(){
		
		string setting = LoadSave.loadHelp ();
		
		if(setting == "on"){
			
			setting = "off";
			
		}else{
			
			setting = "on";
		}
		
		LoadSave.saveHelp(setting);
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		
		string settingText = Local.tr(setting);
		
		HelpBtnOff.GetComponentInChildren<Text>().text = settingText;
	}
	
	/// <summary>
	/// Flips between "en" and "ru": only "en" becomes "ru", and any other stored value becomes
	/// "en".
	/// </summary>
	public void langSwitch(){
		
		
		// The click plays before the setting changes.
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		
		string setting = LoadSave.loadLanguage ();
		
		if(setting == "en"){
			
			setting = "ru";
			
		}else{
			
			setting = "en";
		}
		
		LoadSave.saveLanguage(setting);
		
		// The label is translated while Local.lng still holds the previous language; Local.lng is
		// updated two steps later.
		string settingText = Local.tr(setting);
		
		LanguageEn.GetComponentInChildren<Text>().text = settingText;
		
		Local.lng = LoadSave.loadLanguage();
		
		// Signals the change through a static flag; the other labels in this menu are not
		// refreshed here.
		langChanged = true;
	}
	
	/// <summary>
	/// Activates the shared options canvas and grows each setting button with an elastic 1 s tween
	/// (delays 0, 0.1, 0.2 and 0.4 s) while their captions grow over 0.3 s.
	/// </summary>
	public void optionsClick(){
		
		MenuMainData.optionsCanvas.SetActive(true);
		
		// Click volume here is globSoundVol times vsButtonClick, not getFinalSoundVol as in the
		// toggle handlers.
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		LeanTween.scale(MusicBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(MusicBtnOff, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		
		LeanTween.scale(TextMusicVolumeObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(TextMusicVolumeObj, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
		LeanTween.scale(SoundBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(SoundBtnOff, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		
		LeanTween.scale(TextSoundVolumeObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(TextSoundVolumeObj, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
		LeanTween.scale(LanguageEn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(LanguageEn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
		
		LeanTween.scale(TextLanguageTxtObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(TextLanguageTxtObj, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
		LeanTween.scale(backButtonObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(backButtonObj, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.3f);
		
		LeanTween.scale(HelpBtnOff, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(HelpBtnOff, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.4f);
		
		LeanTween.scale(HelpTxtObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(HelpTxtObj, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		
		// RestoreButton is looked up by name each time, so it must be active when this runs.
		LeanTween.scale(GameObject.Find("RestoreButton"), new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(GameObject.Find("RestoreButton"), new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.3f);
	}
	
	/// <summary>
	/// Enters adventure mode: it opens the play canvas, fills the score and star texts, pops in the
	/// level buttons, refreshes their data and then deactivates this menu object.
	/// </summary>
	public void playClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		LevelMain.gameMode = LevelMain.GAME_MODE_ADV;
		
		MenuMainData.playCanvas.SetActive(true);
		
		PlayMenu.totalScore = LoadSave.loadTotalScore();
		
		Text ct = GameObject.Find("chooseLevel").GetComponent<Text>();
		ct.text = Local.tr("choose_level");
		
		// The "#,##0" format groups thousands, so 12345 shows as "12,345" under a culture that
		// uses a comma separator.
		GameObject.Find("play_canvas_score").GetComponent<Text>().text = Local.tr("total_score_short") + ": <color=#ffd800ff>" + PlayMenu.totalScore.ToString("#,##0") + "</color>";
		
		GameObject.Find("play_canvas_stars").GetComponent<Text>().text = "<color=#ffd800ff>" + LoadSave.loadCollectedStars().ToString() + "/" + LoadSave.loadTotalStars().ToString() + "</color>";
		
		
		LeanTween.scale(chooseLevelObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(chooseLevelObj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		
		LeanTween.scale(btnLeftObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(btnLeftObj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
		
		LeanTween.scale(btnRightObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(btnRightObj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
		
		LTDescr tween;
		
		// Each collapse tween is stored in Tweens under the object's name; for the arena button it
		// is the grow tween that is stored.
		tween = LeanTween.scale(lsb1Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb1Obj",tween);
		
		
		tween = LeanTween.scale(lsb2Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb2Obj",tween);
		
		tween = LeanTween.scale(lsb3Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb3Obj",tween);
		
		tween = LeanTween.scale(lsb4Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb4Obj",tween);
		
		tween = LeanTween.scale(lsb5Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb5Obj",tween);
		
		tween = LeanTween.scale(lsb6Obj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		Tweens.saveTweenId("lsb6Obj",tween);
		
		// Grow delays run 0.3 to 0.8 s in steps of 0.1, so the six objects appear in order.
		LeanTween.scale(lsb1Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.3f);
		LeanTween.scale(lsb2Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.4f);
		LeanTween.scale(lsb3Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		LeanTween.scale(lsb4Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.6f);
		LeanTween.scale(lsb5Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
		LeanTween.scale(lsb6Obj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.8f);
		
		LeanTween.scale(backButtonPlayBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(backButtonPlayBtn, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		
		LeanTween.scale(btnUnlockLevelAll, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		LeanTween.scale(btnUnlockLevelAll, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		
		LeanTween.scale(arenaButtonBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
		tween = LeanTween.scale(arenaButtonBtn, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
		
		Tweens.saveTweenId("arenaButtonBtn",tween);
		
		// hide-show buttons
		if(LoadSave.currentPage > 0){
			
			LoadSave.currentPage--;
			
			LoadSave.loadLevels(LoadSave.currentPage);
			
			MenuMainData.playCanvas.GetComponent<PlayMenu>().updateButtonsData();
			
			// Must be restored before the final load below, or the menu would show the previous
			// page.
			LoadSave.currentPage++;
		}
		
		LoadSave.loadLevels(LoadSave.currentPage);
		
		MenuMainData.playCanvas.GetComponent<PlayMenu>().updateButtonsData();
		
		GameObject unlockAllBtn = GameObject.Find("LevelUnlockAllBtn");
		if(isPremium){
			// Premium users get the button moved to -10000, -10000, outside the visible area.
			unlockAllBtn.transform.localPosition = new Vector3(-10000f, -10000f, 0);
		}
		
		// hide-show buttons END
		
		gameObject.SetActive(false);
	}
	
	
	public void mainMenuHelpBackClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		// Closes help by scaling the panel to zero, matching how Start hides it.
		GameObject.Find("main_menu_help_panel").transform.localScale = new Vector3(0f, 0f, 0f);
	}
	
	public void mainMenuHelpLeftClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		// Wraps past the first page to the last: from page 0 this goes to 9.
		currentHelpPage--;
		
		if(currentHelpPage < minHelpPage){
			currentHelpPage = maxHelpPage;
		}
		
		updateMainMenuHelpContent(currentHelpPage);
		
	}
	
	public void mainMenuHelpRightClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		// Wraps past the last page to the first: from page 9 this goes to 0.
		currentHelpPage++;
		
		if(currentHelpPage > maxHelpPage){
			currentHelpPage = minHelpPage;
		}
		
		updateMainMenuHelpContent(currentHelpPage);
		
	}
	
	/// <summary>
	/// Shows the page last viewed, since currentHelpPage keeps its value while this component
	/// exists.
	/// </summary>
	public void helpClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		updateMainMenuHelpContent(currentHelpPage);
		
		GameObject.Find("main_menu_help_panel").transform.localScale = new Vector3(1f, 1f, 1f);
		
		
	}
	
	public void updateMainMenuHelpContent(int page){
		
		// Help.getHelpPage returns the text for the given page index.
		GameObject.Find("main_menu_help_text").GetComponent<Text>().text = Help.getHelpPage(page);
	}
	
	public void exitClick(){
		
		mainMenuAs.PlayOneShot(buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		
		Application.Quit();
	}
	public void achievementClicked() {
		// Signs in again before each request; the achievements screen is opened whether or not
		// sign-in succeeded.
		Social.localUser.Authenticate( (bool success) => {
			Social.ShowAchievementsUI();
		});
		
	}
	
	public void leaderboardClicked() {
		// Same pattern as achievementClicked: sign in, then open the leaderboard screen whatever
		// the result.
		Social.localUser.Authenticate( (bool success) => {
			Social.ShowLeaderboardUI();
		});
		
	}
}

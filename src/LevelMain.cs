/*
 * Runs one played scene, either an adventure level or an arena, and picks the mode by whether the
 * scene name contains "arena". Awake and Start find the scene's UI objects, wire button handlers
 * and reset the static per-run state (timer, score, combos, stars, end stage); Start may leave
 * time frozen behind a help window. Each frame, Update aims the camera, counts the level's stars
 * once and steps an end-of-run stage machine that leads to victoryLevel, victoryArena or
 * gameOverLevel, which save progress through LoadSave and animate the result windows. The static
 * score fields, updateScoreGUI and showScorePickInfo let other code add points. showScorePickInfo
 * reaches this instance through thisRef, so Start must have run before it is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using System;

/// <summary>
/// One instance per scene; the camera step handlers reach it by finding the object named "_MAIN"
/// and taking its LevelMain component.
/// </summary>
public class LevelMain : MonoBehaviour {

	public const int ENV_DEV = 0;
	public const int ENV_PROD = 1;
	/// <summary>
	/// ENV is a compile-time constant set to one of the two values above.
	/// </summary>
	public const int ENV = ENV_PROD;
	public const int GAME_MODE_ADV = 1;
	public const int GAME_MODE_ARENA = 2;

	/// <summary>
	/// Static, so it outlives a scene load; Awake and Start both set it again from the scene name,
	/// and the static helpers such as showScorePickInfo read it without an instance.
	/// </summary>
	public static int gameMode = GAME_MODE_ADV;

	/// <summary>
	/// Zero-based index parsed from the scene name by getCurrentLevelNumber, so scene "lev1" gives
	/// 0.
	/// </summary>
	public int currentLevelNumber;
	/// <summary>
	/// Stays -1 unless Awake finds an arena scene, where getCurrentArenaNumber fills it in the same
	/// zero-based way.
	/// </summary>
	public int currentArenaNumber = -1;

	GameObject[] enemies;
	public GameObject player;
	GameObject LevelEndCanvas;
	GameObject PauseCanvas;
	public GameObject levelHelpWindow;
	public Text levelHelpWindowText;
	public GameObject levelHelpWindowDescriptionObj;
    public GameObject RestartButton;
    public GameObject MenuButton;
    public GameObject PauseRestartBtn;
    public GameObject PauseExitBtn;
    public GameObject PauseContinueButton;
    public GameObject PauseTitle;

    public int GBcount = 0;
	public float playerShieldCounter = 0f;
	public float playerMassCounter = 0f;
	public float playerPowerCounter = 0f;

	/// <summary>
	/// Kept in step with Time.timeScale being 0: pauseClicked, PauseCoroutine, restartClicked and
	/// the help-window setup in Start change both together.
	/// </summary>
	public static bool alreadyPaused = false;
	/// <summary>
	/// Set once a victory has been handled; after that gameOverLevel can no longer fire, the timer
	/// stops and victoryLevel or victoryArena is not entered again.
	/// </summary>
	private bool progressUpdated = false;

	/// <summary>
	/// Seconds of scaled game time. Start resets it, Update adds to it only until game over or
	/// victory, and the time bonus and saved level time are read from it.
	/// </summary>
	public static double timer = 0;
	/// <summary>
	/// Filled once on the first Update in adventure mode from the tagged star items; in arena mode
	/// it stays 0.
	/// </summary>
	public static int starsCountTotal = 0;
	/// <summary>
	/// Reset in Start and read at the end: matching starsCountTotal earns the 30% bonus, and its
	/// value picks how many result stars turn golden.
	/// </summary>
	public static int starsCountPickedUp = 0;
	/// <summary>
	/// Makes the star count in Update run on one frame only.
	/// </summary>
	private bool isLevelStarsCounted = false;
	public AudioSource audioSource;
	public AudioClip gameOverSound;
	public AudioClip victorySound;

	public Button LevelCmpNextBtnButton;
	public Button LevelCmpRestartBtnButton;
	public Button LevelCmpExitBtnButton;
	public GameObject LevelCompleteWindow;
	public GameObject LevelCmpText;
	public GameObject LevelCmpNextBtn;
	public GameObject LevelCmpRestartBtn;
	public GameObject LevelCmpExitBtn;
	public Text levelCmpScoresText;
	/// <summary>
	/// Static running score for the scene, reset to 0 in Start and shown by updateScoreGUI.
	/// </summary>
	public static int score = 0;
    public static float comboStarTimer = 0;
    public static float comboDropTimer = 0;
    public static int comboStarCounter = 0;
    public static int comboDropCounter = 0;
    /// <summary>
    /// scoreStar and scoreStarCombo are reset in Start and may then be raised by the selected
    /// skin's ability value.
    /// </summary>
    public static int scoreStar = 1000;
    public static int scoreDrop = 250;
    public static int scoreStarCombo = 250;
    public static int scoreDropCombo = 500;
    /// <summary>
    /// Bonus points per whole second left under bonusTimeLimit: ending at timer 150 leaves 30
    /// seconds, which gives a bonus of 300.
    /// </summary>
    public static double scoreTimeBonus = 10;
    public static double bonusTimeLimit = 180; //время для подсчета бонус очков

    /// <summary>
    /// Found lazily, in Update or in showScorePickInfo, whichever needs it first.
    /// </summary>
    public static Camera MainCam;
    /// <summary>
    /// Set in Start; the static showScorePickInfo uses it to reach this instance's text pool.
    /// </summary>
    public static LevelMain thisRef; 

    public GameObject cameraSettingDesc;
    public GameObject cameraSettingPanel;
    public GameObject cameraSettingAutorotateButton;
    public GameObject cameraSettingSettingsSave;
    public GameObject PauseCameraButton;
    public GameObject CameraSlider;
    /// <summary>
    /// Mirrors the saved "on"/"off" setting. When true, Update aims the camera between the player
    /// and the camera rig rather than at the rig alone.
    /// </summary>
    public static bool cameraAutoRotate = false;

    private GameObject mpcr;
    /// <summary>
    /// Zoom factor that setCameraZPosition turns into a camera Z position. The step buttons clamp
    /// it to 0.5..1.5, and 1 keeps the base distance.
    /// </summary>
    public static float cameraDistanceSetting = 1f;
    /// <summary>
    /// X and Y of the camera's local position written by setCameraZPosition.
    /// </summary>
    public static float cameraPosXDefault = 0f;
	public static float cameraPosYDefault = 1.5f;
	public static float cameraPosZDefault = 5.63f;

	private GameObject rateGameText;
	private GameObject rateGameButton;

	public static int skinIndex = 0; //Номер скина

	//************** GAME ARENA ****************
    private int arenaEnemiesAddedCount = 0;
    /// <summary>
    /// Seconds since the last arena spawn. Update adds to it every frame in both modes; only an
    /// arena spawn sets it back to 0.
    /// </summary>
    public float arenaInstantiateCounter = 0;
    /// <summary>
    /// Arena spawn interval in seconds.
    /// </summary>
    public float arenaInstantiateCounterMaxValue = 0.1f;
    /// <summary>
    /// Cap on how many enemies the arena adds in one run.
    /// </summary>
    public int arenaInstantiateMaxEnemies = 30;
	//$$$$$$$$$$$$$$$$ GAME ARENA $$$$$$$$$$$$$$$$

    public GameObject levelEndAdPanel;

	//Counters for achievements
	public static int iceBreakCount; //How many ice balks the player broke in this level

    /// <summary>
    /// The scene's "SnowEff" object, which Update keeps 6 units above the camera rig.
    /// </summary>
    private GameObject snowEffect;
    /// <summary>
    /// Cleared after one failed lookup, so scenes without snow stop searching for it every frame.
    /// </summary>
    private bool snowEffectExist = true;

    /// <summary>
    /// Scaled seconds spent in end stage 2. Stage 3 begins once this passes 1.
    /// </summary>
    private double levelCompletedEndTimer = 0;
    public static int levelCompleteStage = 0; //для тайм-бонуса. Если 0 - идет игра, если дошел до 1 - т.е. закончил игру, шоу таймрейт бонус.
    /// <summary>
    /// levelCompleteTimeLeft and levelCompleteBonusScore are computed at stage 1 in adventure mode
    /// and printed on the result window.
    /// </summary>
    private double levelCompleteTimeLeft = 0;
    private int levelCompleteBonusScore = 0;
    /// <summary>
    /// Set while the combo timer has run out, so the combo counter text can be shrunk away.
    /// </summary>
    private bool isHideComboText = false;

    /// <summary>
    /// Snapshot of the arena's enemies taken at the first spawn. Every later spawn clones a random
    /// member of this snapshot, so clones never become templates.
    /// </summary>
    private GameObject[] on_start_enemies;

    public AudioClip star1;
    public AudioClip star2;
    public AudioClip star3;
	public AudioClip star4;
	public AudioClip star5;

	/// <summary>
	/// Guards gameOverLevel so its sound and animations play once per run.
	/// </summary>
	private bool isGameOverExec = false; //true - если гейм овер уже был.

	private GameObject gameoverHelpObj;
    private GameObject cameraPivot;

    /// <summary>
    /// These UI references are static so the static score methods work without an instance. After a
    /// scene load the old objects are destroyed and compare equal to null, so the null checks look
    /// them up again.
    /// </summary>
    private static GameObject scoreText;
	private static GameObject scoreComboText;
    private static Text scoreTextTxt;
    private static Text scoreComboTextTxt;

    /// <summary>
    /// Ten reusable floating score labels, instantiated in Start and handed out in turn by
    /// showScorePickInfo.
    /// </summary>
    private GameObject [] scorePickInfoPool = new GameObject[10];
	public static GameObject canv;
	private int currentPickInfoIndex = 0;

    public Sprite turnwaitSprite;

    /// <summary>
    /// True while the combo counter text is scaled to zero; it keeps Update from restarting the
    /// shrink tween on every frame.
    /// </summary>
    public static bool isComboTextHidden = true;

    private GameObject mainCamGameObj;

    /// <summary>
    /// Runs before Start. It sets the mode and the level or arena index from the scene name, and it
    /// takes audioSource from the camera rig, replacing any value set in the inspector.
    /// </summary>
    void Awake(){
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate = 30;
		string loadedLevel = Application.loadedLevelName;
		// Any scene whose name contains "arena" (case-sensitive) is treated as an arena; every
		// other scene name must end in a level number.
		if(loadedLevel.IndexOf("arena")>=0){
			currentArenaNumber = getCurrentArenaNumber ();

			gameMode = LevelMain.GAME_MODE_ARENA;
        }else{
			currentLevelNumber = getCurrentLevelNumber ();
			gameMode = LevelMain.GAME_MODE_ADV;			
		}
        mpcr = GameObject.Find("_MultipurposeCameraRig");
        // The result and game-over sounds play through the rig's AudioSource.
        audioSource = mpcr.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Finds the scene UI by object name, wires handlers, resets the per-run statics and pauses
	/// behind the help window when there is help text to show. GameObject.Find only returns active
	/// objects, so every object looked up here must be active when the scene starts.
	/// </summary>
	void Start () {
		if (Application.loadedLevelName.IndexOf ("arena") >= 0) {
			gameMode = LevelMain.GAME_MODE_ARENA;
		} else {
			gameMode = LevelMain.GAME_MODE_ADV;	
		}

		// The statics and Time.timeScale survive a scene load, so a scene loaded from a paused or
		// finished run starts unfrozen.
		alreadyPaused = false;
		Time.timeScale = 1;

        if (mainCamGameObj == null)
        {
            mainCamGameObj = GameObject.Find("MainCamera");
        }
        thisRef = this;
        Items.initItems();
        //Массив врагов
        enemies = GameObject.FindGameObjectsWithTag("Enemy");

		//Установка основных объектов
		player = GameObject.FindGameObjectWithTag ("Player");
		LevelEndCanvas = GameObject.Find("LevelEndCanvas");
		PauseCanvas = GameObject.Find ("PauseCanvas");

		//Объекты подсказки
		levelHelpWindow = GameObject.Find("LevelStartHelpWindowPanel");
		levelHelpWindowDescriptionObj = GameObject.Find("LevelStartHelpWindowPanelDesc");

        //Кнопки

        RestartButton = GameObject.Find("RestartButton");
        MenuButton = GameObject.Find("MenuButton");
        PauseRestartBtn = GameObject.Find("PauseRestartBtn");
        PauseExitBtn = GameObject.Find("PauseExitBtn");
        PauseContinueButton = GameObject.Find("PauseContinueButton");
        PauseTitle = GameObject.Find("PauseTitle");
        levelEndAdPanel = GameObject.Find("skip_level_ad_panel");

		GameObject removeAdsBtn = GameObject.Find("RemoveAdsBtn");

        // Hidden by scale instead of SetActive(false), so later GameObject.Find calls by name,
        // such as in skipLevelBtnClick, can still find it.
        levelEndAdPanel.transform.localScale = new Vector3(0, 0, 0);

        levelHelpWindowText = levelHelpWindowDescriptionObj.GetComponent<Text>();

		// Clears listeners added from script before adding the handlers below, so these buttons do
		// not collect a second copy of the same handler.
		PauseRestartBtn.GetComponent<Button>().onClick.RemoveAllListeners();
		MenuButton.GetComponent<Button>().onClick.RemoveAllListeners();
		PauseExitBtn.GetComponent<Button>().onClick.RemoveAllListeners();

		PauseRestartBtn.GetComponent<Button> ().onClick.AddListener (() => restartClicked ());
		MenuButton.GetComponent<Button> ().onClick.AddListener (() => exitClicked ());
		PauseExitBtn.GetComponent<Button> ().onClick.AddListener (() => exitClicked ());

		// Polls the P key once per frame. Because it yields null rather than waiting on scaled
		// time, it keeps running while Time.timeScale is 0.
		StartCoroutine (PauseCoroutine ());
	
		// Static counters carry values over from the previous scene, so they are reset here.
		timer = 0;
		starsCountTotal = 0;
		starsCountPickedUp = 0;

		string loadedLevel = Application.loadedLevelName;
		// The help text key is the scene name plus "_desc", for example "lev3_desc".
		string locKey = loadedLevel + "_desc";
        string helpText = Local.tr(locKey, "level_desc");

		LevelCompleteWindow = GameObject.Find ("LevelCompleteWindow");
		LevelCmpText = GameObject.Find ("LevelCmpText");
		LevelCmpNextBtn = GameObject.Find ("LevelCmpNextBtn");
		LevelCmpRestartBtn = GameObject.Find ("LevelCmpRestartBtn");
		LevelCmpExitBtn = GameObject.Find ("LevelCmpExitBtn");

        cameraSettingDesc = GameObject.Find("cameraSettingDesc");
        cameraSettingPanel = GameObject.Find("cameraSettingPanel");
        cameraSettingAutorotateButton = GameObject.Find("cameraAutorotateButton");
        cameraSettingSettingsSave = GameObject.Find("cameraSettingsSave");
        PauseCameraButton = GameObject.Find("PauseCameraButton");
        CameraSlider = GameObject.Find("cameraSlider");

		//Кнопка-оценка игры
		rateGameText = GameObject.Find("rate_game");
		rateGameButton = GameObject.Find("rate_game_button");

		rateGameText.GetComponent<Text>().text = Local.tr("rate_game","default");
		rateGameButton.GetComponent<Button>().onClick.AddListener(() => rateGameButtonClick());

		GameObject skipLevelBtn = GameObject.Find("SkipLevelBtn");
		skipLevelBtn.GetComponent<Button>().onClick.AddListener(() => skipLevelBtnClick());
		skipLevelBtn.GetComponentInChildren<Text>().text = Local.tr("skip_level","default");

        GameObject skipLevelYesBtn = GameObject.Find("skip_level_yes");
        GameObject skipLevelNoBtn = GameObject.Find("skip_level_no");
        GameObject skipLevelText = GameObject.Find("skip_level_text");

        skipLevelYesBtn.GetComponentInChildren<Text>().text = Local.tr("yes", "default");
        skipLevelNoBtn.GetComponentInChildren<Text>().text = Local.tr("no", "default");

        skipLevelText.GetComponent<Text>().text = Local.tr("watch_ad_to_skip_level", "default");

		// A zero-length scale tween hides these objects at once while leaving them active, so they
		// can be found and animated in later; the ease and delay have no effect at zero duration.
		LeanTween.scale (RestartButton, new Vector3(0f,0f,0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale (MenuButton, new Vector3(0f,0f,0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale (skipLevelBtn, new Vector3(0f,0f,0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale (removeAdsBtn, new Vector3(0f,0f,0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
		LeanTween.scale (GameObject.Find("LevelEndHelp"), new Vector3(0f,0f,0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);

        skipLevelYesBtn.GetComponent<Button>().onClick.AddListener(() => skipLevelYesClick());
        skipLevelNoBtn.GetComponent<Button>().onClick.AddListener(() => skipLevelNoClick());

        // The camera settings button is hidden by scale, not deactivated.
        PauseCameraButton.transform.localScale = new Vector3(0f, 0f, 0f);

        cameraSettingAutorotateButton.GetComponent<Button>().onClick.AddListener(() => cameraSettingRotateClick());
        cameraSettingSettingsSave.GetComponent<Button>().onClick.AddListener(() => cameraSettingSaveClick());
        PauseCameraButton.GetComponent<Button>().onClick.AddListener(() => pauseCameraClicked());

		PauseContinueButton.GetComponent<Button> ().onClick.AddListener (() => pauseClicked ());
		removeAdsBtn.GetComponent<Button>().onClick.AddListener(() => removeAdsClicked());
		removeAdsBtn.GetComponentInChildren<Text>().text = Local.tr("remove_ads","default");

        // The slider's new value is ignored here; cameraSliderChanged reads the slider itself.
        CameraSlider.GetComponent<Slider>().onValueChanged.AddListener((float value) => cameraSliderChanged());

        // The button label reflects the saved setting, not the static field, which is only loaded
        // further down.
        if (LoadSave.loadCameraRotation() == "on")
        {
            cameraSettingAutorotateButton.GetComponentInChildren<Text>().text = Local.tr("autorotate_on", "default");
        }
        else
        {
            cameraSettingAutorotateButton.GetComponentInChildren<Text>().text = Local.tr("autorotate_off", "default");
        }

        cameraSettingDesc.GetComponent<Text>().text = Local.tr("move_finger_to", "default");
        PauseCameraButton.GetComponentInChildren<Text>().text = Local.tr("camera_settings", "default");

        // These panels are switched off with SetActive(false). They stay reachable because their
        // references were stored above, before any Find would fail to see them.
        hideCameraSettings();

		//Результат игры
		LevelCmpNextBtnButton = LevelCmpNextBtn.GetComponent<Button>();
		LevelCmpRestartBtnButton = LevelCmpRestartBtn.GetComponent<Button>();
		LevelCmpExitBtnButton = LevelCmpExitBtn.GetComponent<Button>();

		Text LevelCmpNextBtnButtonTxt = LevelCmpNextBtnButton.GetComponentInChildren<Text> ();
		Text LevelCmpRestartBtnButtonTxt = LevelCmpRestartBtnButton.GetComponentInChildren<Text> ();
		Text LevelCmpExitBtnButtonTxt = LevelCmpExitBtnButton.GetComponentInChildren<Text> ();

        Text replayButtonText = RestartButton.GetComponentInChildren<Text>();
        Text menuButtonText = MenuButton.GetComponentInChildren<Text>();

        Text levelEndRestartButtonText = PauseRestartBtn.GetComponentInChildren<Text>();
        Text levelEndMenuButtonText = PauseExitBtn.GetComponentInChildren<Text>();

        Text pauseContinueButtonText = PauseContinueButton.GetComponentInChildren<Text>();

        Text pauseTitle = PauseTitle.GetComponent<Text>();

        levelCmpScoresText = GameObject.Find("LevelCmpScoresText").GetComponent<Text>();

		LevelCmpNextBtnButton.onClick.AddListener (() => nextLevelClicked ());
		LevelCmpRestartBtnButton.onClick.AddListener (() => restartLevelClicked ());
		LevelCmpExitBtnButton.onClick.AddListener (() => exitClicked ());

		LevelCmpNextBtnButtonTxt.text = Local.tr ("next_level", "default");
		LevelCmpRestartBtnButtonTxt.text = Local.tr ("restart2l", "default");
		LevelCmpExitBtnButtonTxt.text = Local.tr ("exit", "default");

        replayButtonText.text = Local.tr("restart", "default");
        menuButtonText.text = Local.tr("exit", "default");

        levelEndRestartButtonText.text = Local.tr("restart", "default");
        levelEndMenuButtonText.text = Local.tr("exit", "default");

        pauseContinueButtonText.text = Local.tr("continue", "default");

        if (gameMode == LevelMain.GAME_MODE_ADV)
        {
            // The title shows one-based numbers, so scene "lev5" shows level 5.
            pauseTitle.text = Local.tr("level", "default") + " " + (LevelMain.getCurrentLevelNumber() + 1) + " - " + Local.tr("pause", "default");
        }
        else
        {
            pauseTitle.text = Local.tr("arena", "default") + " " + (LevelMain.getCurrentArenaNumber() + 1) + " - " + Local.tr("pause", "default");
        }

		//Скрытие всех окон, останавливаем время
		LevelCompleteWindow.SetActive (false);
		LevelEndCanvas.SetActive (false);
		PauseCanvas.SetActive (false);
		Time.timeScale = 0;
		alreadyPaused = true;

		//$$$$$$$$$$$$$$$$$$$$ HELP WINDOW $$$$$$$$$$$$$$$$$$
		bool showhelpbool = (LoadSave.loadHelp() == "on");
		if (gameMode == LevelMain.GAME_MODE_ADV && currentLevelNumber == 0){
			showhelpbool = true;
		}
		if (!showhelpbool){
			helpText = "";
		}
		// With no text, the help window is switched off and time resumes. With text, time stays at
		// 0 and the pause button is disabled, so the pause toggle cannot be used over the help
		// window.
		if (helpText == "") {
			GameObject helpwin = GameObject.Find("LevelStartHelpWindow");
			helpwin.SetActive(false);
			alreadyPaused = false;
			Time.timeScale = 1;
		} else {
			GameObject pauseButton = GameObject.Find("PauseButton");
			pauseButton.GetComponent<Button>().enabled = false;
		}
		levelHelpWindowText.text = helpText;
		//$$$$$$$$$$$$$$$$$$$$ HELP WINDOW $$$$$$$$$$$$$$$$$$

		int latestLevel = currentLevelNumber + 1;
        if (gameMode == LevelMain.GAME_MODE_ADV)
        {
            PlayerPrefs.SetString("latest_level", latestLevel.ToString());
            PlayerPrefs.Save();
        }

        // Clears the end-of-run stage machine and combo state, which are static and would
        // otherwise carry over from the last run.
        comboStarTimer = 0;
        comboDropTimer = 0;
        comboStarCounter = 0;
        comboDropCounter = 0;
        levelCompletedEndTimer = 0;
        levelCompleteStage = 0;
        levelCompleteTimeLeft = 0;
        levelCompleteBonusScore = 0;

		iceBreakCount = 0;

        score = 0;

        if (scoreComboText == null)
        {
            scoreComboText = GameObject.Find("ComboCounterText");
        }
        if (scoreComboTextTxt == null)
        {
            scoreComboTextTxt = scoreComboText.GetComponent<Text>();
        }
        // Starts the combo counter text at zero scale; updateScoreGUI grows it back when a combo
        // passes 1.
        LeanTween.scale(scoreComboText, new Vector3(0f, 0f, 0f), 0.001f).setEase(LeanTweenType.easeInBack).setDelay(0f);

		// The pooled labels are created unparented here; showScorePickInfo moves each one under
		// the "Canvas" object the first time it is used.
		for (int fi = 0; fi < scorePickInfoPool.Length; fi++)
		{
			GameObject scoreInfoPoolObj = (GameObject)Instantiate(Resources.Load("ScorePickInfo"));
			scorePickInfoPool[fi] = scoreInfoPoolObj;
		}

        isComboTextHidden = true;

        
        // Loads the saved autorotate and zoom settings and applies the zoom at once.
        // setCameraZPosition relies on mainCamGameObj, which was found at the top of Start.
        string camrotation = LoadSave.loadCameraRotation();

        if (camrotation == "on")
        {
            cameraAutoRotate = true;
        }
        else
        {
            cameraAutoRotate = false;
        }

        cameraDistanceSetting = LoadSave.loadCameraZoom();
        setCameraZPosition(cameraDistanceSetting);

        Help.getRandomHelp();
        // Base star values are restored first, because a skin chosen in an earlier run may have
        // changed these statics.
        LevelMain.scoreStarCombo = 250;
        LevelMain.scoreStar = 1000;
        // Skin ability value 6 raises the combo star value to 275, and value 8 raises the plain
        // star value to 1100.
        int skinAbil = GameData.getSkinAbility(LevelMain.skinIndex);
        if (skinAbil == 6)
        {
            LevelMain.scoreStarCombo = 275;
        }

        if (skinAbil == 8)
        {
            LevelMain.scoreStar = 1100;
        }
    }

    /// <summary>
    /// Premium players skip at once. Everyone else sees the ad confirmation panel, shown by setting
    /// its scale back to 1.
    /// </summary>
    private void skipLevelBtnClick()
    {

        if (HomeMenu.isPremium)
        {
            skipLevel();
        }
        else
        {
            GameObject skipLevelAdPanel = GameObject.Find("skip_level_ad_panel");
            skipLevelAdPanel.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Hands this instance to AdsTools and asks for a rewarded ad with the arguments 2 and the
    /// current level index, then hides the confirmation panel.
    /// </summary>
    private void skipLevelYesClick()
    {
        AdsTools.levelMain = this;
        AdsTools.ShowRewardedAd(2, currentLevelNumber);
        GameObject skipLevelAdPanel = GameObject.Find("skip_level_ad_panel");
        skipLevelAdPanel.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Declining only hides the panel again; the game-over screen stays as it was.
    /// </summary>
    private void skipLevelNoClick()
    {

        GameObject skipLevelAdPanel = GameObject.Find("skip_level_ad_panel");
        skipLevelAdPanel.transform.localScale = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Shows the premium purchase canvas held by PremiumWindow.
    /// </summary>
    private void removeAdsClicked()
    {
        PremiumWindow.premCanvas.SetActive(true);
    }

	/// <summary>
	/// Records that the player rated the game before opening the store page. victoryLevel reads
	/// this flag and stops showing the rate controls.
	/// </summary>
	private void rateGameButtonClick(){
		LoadSave.saveRatedBefore (1);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}

    /// <summary>
    /// Deactivates every camera-setting control. showCameraSettings turns them back on through the
    /// stored references.
    /// </summary>
    private void hideCameraSettings()
    {
        cameraSettingDesc.SetActive(false);
        cameraSettingPanel.SetActive(false);
        cameraSettingAutorotateButton.SetActive(false);
        cameraSettingSettingsSave.SetActive(false);
        CameraSlider.SetActive(false);
    }

    /// <summary>
    /// The autorotate button stays hidden even here. Setting the slider to the saved zoom fires its
    /// change listener when the value differs, which applies that zoom to the camera again.
    /// </summary>
    private void showCameraSettings()
    {
        cameraSettingDesc.SetActive(true);
        cameraSettingPanel.SetActive(true);
        cameraSettingAutorotateButton.SetActive(false);
        cameraSettingSettingsSave.SetActive(true);
        CameraSlider.SetActive(true);

        cameraDistanceSetting = LoadSave.loadCameraZoom();
        CameraSlider.GetComponent<Slider>().value = cameraDistanceSetting;
    }

    /// <summary>
    /// Toggles based on the saved value, not on cameraAutoRotate, then saves the new state and
    /// relabels the button.
    /// </summary>
    private void cameraSettingRotateClick()
    {
        string curr = LoadSave.loadCameraRotation();
        string toSave = "off";
        if (curr == "on")
        {
            toSave = "off";
            cameraAutoRotate = false;
            cameraSettingAutorotateButton.GetComponentInChildren<Text>().text = Local.tr("autorotate_off", "default");
        }
        else
        {
            toSave = "on";
            cameraAutoRotate = true;
            cameraSettingAutorotateButton.GetComponentInChildren<Text>().text = Local.tr("autorotate_on", "default");
        }
        LoadSave.saveCameraRotation(toSave);
    }

	/// <summary>
	/// Runs every frame in this order: camera aim, snow position, one-time star count, active-enemy
	/// count, combo timeout, end-stage machine, orientation lock, run timer, arena spawning and the
	/// Escape key.
	/// </summary>
	void Update () {
        arenaInstantiateCounter += Time.deltaTime;

        // The camera objects are looked up again if they are missing, for example when Update runs
        // before they exist.
        if (mainCamGameObj == null)
        {
            mainCamGameObj = GameObject.Find("MainCamera");
        }

        if (MainCam == null)
        {
            MainCam = mainCamGameObj.GetComponent<Camera>();
        }
        if (mpcr == null)
        {
            mpcr = GameObject.Find("_MultipurposeCameraRig");
        }

        if (cameraAutoRotate)
        {
            //The camera will rotate around two points.
            Vector3 newTarget = (player.transform.position - mpcr.transform.position) * 0.5f + mpcr.transform.position;
            mainCamGameObj.transform.LookAt(newTarget);
        }
        else
        {
            //The camera will rotate only around the table center
            mainCamGameObj.transform.LookAt(mpcr.transform.position);
        }
        // The first failed lookup sets snowEffectExist to false, so the position update below only
        // runs when a snow object exists.
        if (snowEffect == null && snowEffectExist)
        {
            snowEffect = GameObject.Find("SnowEff");
            if (snowEffect == null)
            {
                snowEffectExist = false;
            }
        }
        if (snowEffectExist)
        {
            snowEffect.transform.position = new Vector3(mpcr.transform.position.x, mpcr.transform.position.y + 6, mpcr.transform.position.z);
        }	

	//Подсчет собранных звездочек
		if(!isLevelStarsCounted && gameMode == LevelMain.GAME_MODE_ADV){
            starsCountTotal = getStarsCount();

            if (LoadSave.levelsData[this.currentLevelNumber] != null)
            {
                LoadSave.levelsData[this.currentLevelNumber][LoadSave.LVL_STARS_TOTAL] = starsCountTotal.ToString();
                LoadSave.updatePrefs();
	        }
			isLevelStarsCounted = true;
		}else{
			isLevelStarsCounted = true;
        }

		// Count the enemies that are still active
		int enemyActiveCount = 0;
		foreach(GameObject enemy in enemies){
			if(enemy.activeSelf){
				enemyActiveCount++;
			}
		}

		// Another script sets the combo timer; it counts down here. Once it reaches 0, the combo
		// counter is cleared and the combo text is shrunk away, once per timeout.
		if(comboStarTimer>0){
			comboStarTimer -= Time.deltaTime;
            isHideComboText = false;
		}else{
            isHideComboText = true;
            comboStarCounter = 0;
		}

        if (isHideComboText && !isComboTextHidden)
        {
            isHideComboText = false;
            isComboTextHidden = true;
            LeanTween.scale(scoreComboText, new Vector3(0f, 0f, 0f), 0.25f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);
        }

		// Adventure end stages: 0 is playing; 1 is entered when no counted enemy is active and the
		// player is, and it adds the time bonus; 2 waits just over 1 scaled second; 3 opens the
		// victory window once.
		if (gameMode == LevelMain.GAME_MODE_ADV) {
			if (enemyActiveCount < 1 && player.activeSelf && levelCompleteStage == 0) {
                levelCompleteStage = 1;
				AdsTools.loadInterstitialAd ();
			}

			if (levelCompleteStage == 1) {
				// The time bonus uses the seconds left of the 180-second limit, floored at 0, so a
				// run of 200 seconds earns nothing.
				levelCompleteTimeLeft = bonusTimeLimit - timer;
				if (levelCompleteTimeLeft < 0) {
					levelCompleteTimeLeft = 0;
				}
				levelCompleteBonusScore = (int)(levelCompleteTimeLeft * scoreTimeBonus);
				score = score + levelCompleteBonusScore;

				// Collecting every star multiplies the whole score, bonus included, by 1.3 as a
				// float and truncates it back to int, so 1000 becomes about 1300.
				if (starsCountPickedUp == starsCountTotal) {
					score = (int)(score * 1.3f);
				}

				updateScoreGUI ();
				levelCompleteStage = 2;
			}

			if (levelCompleteStage == 2) {
				levelCompletedEndTimer += Time.deltaTime;
			}

			if (levelCompleteStage == 2 && levelCompletedEndTimer > 1) {
				levelCompleteStage = 3;
			}

			// Victory requires the player still to be active. If the player goes inactive during
			// the one-second wait, the check below shows game over instead.
			if (levelCompleteStage == 3 && enemyActiveCount < 1 && (player.activeSelf) && (progressUpdated == false)) {
				//LOAD COMPLETE WINDOW
				victoryLevel ();
                progressUpdated = true;
			}

			if (!player.activeSelf && progressUpdated == false) {
				gameOverLevel ();
			}
		} else {
			if (!player.activeSelf && levelCompleteStage == 0) {
				levelCompleteStage = 1;
				AdsTools.loadInterstitialAd ();
			}

			if (levelCompleteStage == 1) {
				updateScoreGUI ();
				levelCompleteStage = 2;
			}

			if (levelCompleteStage == 2) {
				levelCompletedEndTimer += Time.deltaTime;
			}

			if (levelCompleteStage == 2 && levelCompletedEndTimer > 1) {
				levelCompleteStage = 3;
			}

			if (levelCompleteStage == 3 && progressUpdated == false && !isGameOverExec) {
				victoryArena ();
				progressUpdated = true;
				levelCompleteStage = 4;
			}
		}

		// Both portrait orientations are mapped to LandscapeLeft, and each landscape orientation
		// is kept as is, so the screen never turns portrait.
		if ((Input.deviceOrientation==DeviceOrientation.Portrait)&&(Screen.orientation!=ScreenOrientation.LandscapeLeft)){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		if ((Input.deviceOrientation==DeviceOrientation.PortraitUpsideDown)&&(Screen.orientation!=ScreenOrientation.LandscapeLeft)){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		if ((Input.deviceOrientation==DeviceOrientation.LandscapeLeft)&&(Screen.orientation!=ScreenOrientation.LandscapeLeft)){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		if ((Input.deviceOrientation==DeviceOrientation.LandscapeRight)&&(Screen.orientation!=ScreenOrientation.LandscapeRight)){
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}

		// The timer runs on scaled time, so it stops while paused and freezes at the moment of
		// game over or victory.
		if (    (!isGameOverExec) && (!progressUpdated)    ) {
				timer += Time.deltaTime;
		}

		//$$$$$$$$$$$$$$$$$$$$$$$  GAME ARENA $$$$$$$$$$$$$$$$$$$$$$$

		//Дополнение врагов для арены

		if ((gameMode == LevelMain.GAME_MODE_ARENA)&&(arenaInstantiateCounter>=arenaInstantiateCounterMaxValue)&&(arenaEnemiesAddedCount<arenaInstantiateMaxEnemies)&&(player.activeSelf)) {
			if (arenaEnemiesAddedCount==0){
				on_start_enemies = GameObject.FindGameObjectsWithTag("Enemy");
			}
            GameObject[] enemyTypes = on_start_enemies;
            // The integer overload of Random.Range excludes its upper bound, so the index is
            // always inside the array.
            int rId = UnityEngine.Random.Range(0, enemyTypes.Length);
			GameObject refEnemy = enemyTypes[rId];

			GameObject newEnemy = (GameObject)Instantiate(refEnemy, refEnemy.GetComponent<Enemy>().getRespawnPosition(), Quaternion.identity);
			newEnemy.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			newEnemy.GetComponent<Enemy> ().lastActionCounter = 0;

			arenaInstantiateCounter = 0;
			arenaEnemiesAddedCount++;
		}
		//$$$$$$$$$$$$$$$$$$$$$$$  GAME ARENA $$$$$$$$$$$$$$$$$$$$$$$

		if (Input.GetKeyDown (KeyCode.Escape)) {
			pauseClicked ();
		}
	}

    /// <summary>
    /// Moves the zoom one 0.1 step, clamps it to 0.5..1.5 and applies it through the LevelMain on
    /// "_MAIN". Nothing is saved here.
    /// </summary>
    private void silent_camera_left_btn_click()
    {
        cameraDistanceSetting -= 0.1f;
        if (cameraDistanceSetting > 1.5f)
        {
            cameraDistanceSetting = 1.5f;
        }
        if (cameraDistanceSetting < 0.5f)
        {
            cameraDistanceSetting = 0.5f;
        }
        GameObject main = GameObject.Find("_MAIN");
        main.GetComponent<LevelMain>().setCameraZPosition(cameraDistanceSetting);
    }

    /// <summary>
    /// Mirror of the step above in the other direction, with the same clamp; for example 1.45 goes
    /// to 1.55 and is clamped to 1.5.
    /// </summary>
    private void silent_camera_right_btn_click()
    {
        cameraDistanceSetting += 0.1f;
        if (cameraDistanceSetting > 1.5f)
        {
            cameraDistanceSetting = 1.5f;
        }
        if (cameraDistanceSetting < 0.5f)
        {
            cameraDistanceSetting = 0.5f;
        }
        GameObject main = GameObject.Find("_MAIN");
        main.GetComponent<LevelMain>().setCameraZPosition(cameraDistanceSetting);
    }

    /// <summary>
    /// Counts active objects tagged "Item" whose ItemObject data index is 0, which this class
    /// treats as stars. FindGameObjectsWithTag skips inactive objects.
    /// </summary>
    private int getStarsCount(){
        int starsMax = 0;
        GameObject [] items = GameObject.FindGameObjectsWithTag("Item");
        foreach (GameObject item in items) {
            ItemObject itemObj = item.GetComponent<ItemObject>();
            if (itemObj.itemDataIndex == 0){
                starsMax++;
            }
        }
        return starsMax;
    }

	/// <summary>
	/// Saves adventure progress, then builds the result window with timed animations: the window
	/// opens at 0.1 s, stars appear from 0.5 s and rise from 2.2 s, and the three buttons appear at
	/// 4, 4.2 and 4.4 s.
	/// </summary>
	private void victoryLevel(){
		int currLevelNum = currentLevelNumber;

		int prevscore = 0;

		// Three result buttons are laid out 180 units apart; victoryArena uses a two-button layout
		// instead.
		LevelCmpExitBtn.transform.localPosition = new Vector3(-180, LevelCmpExitBtn.transform.localPosition.y, 0);
		LevelCmpRestartBtn.transform.localPosition = new Vector3(0, LevelCmpRestartBtn.transform.localPosition.y, 0);
		LevelCmpNextBtn.transform.localPosition = new Vector3(180, LevelCmpNextBtn.transform.localPosition.y, 0);

		//Инициализация значений рекордов если нужно
		if (LoadSave.levelsData [currLevelNum] == null) {
			if (PlayerPrefs.HasKey ("lvl" + currLevelNum)) {
				string levelDataStr = PlayerPrefs.GetString ("lvl" + currLevelNum);
				string[] levelData = LoadSave.decodeLevelData (levelDataStr);
				LoadSave.levelsData [currLevelNum] = new string[LoadSave.TOTAL_LEVEL_SAVE_ITEMS];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_OPEN] = levelData [LoadSave.LVL_OPEN];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_TIMER] = levelData [LoadSave.LVL_TIMER];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_PICKED] = levelData [LoadSave.LVL_PICKED];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_STARS_TOTAL] = levelData [LoadSave.LVL_STARS_TOTAL];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_SCORE] = levelData [LoadSave.LVL_SCORE];
			} else {
				LoadSave.levelsData [currLevelNum] = new string[LoadSave.TOTAL_LEVEL_SAVE_ITEMS];
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_OPEN] = "0";
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_TIMER] = "0";
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_PICKED] = "0";
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_STARS_TOTAL] = "0";
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_SCORE] = "0";
			}
		}

		if (LoadSave.levelsData [currLevelNum] != null) {

			// The previous best is read before the row is overwritten; it decides the "best
			// result" line further down.
			prevscore = int.Parse (LoadSave.levelsData [currLevelNum] [LoadSave.LVL_SCORE]);

			LoadSave.levelsData [currLevelNum] [LoadSave.LVL_OPEN] = "1";
			LoadSave.levelsData [currLevelNum] [LoadSave.LVL_TIMER] = ((int)timer).ToString();
			// Picked stars and score keep the higher of the old and new values. The time is
			// overwritten with this run's whole seconds.
			if (starsCountPickedUp > int.Parse (LoadSave.levelsData [currLevelNum] [LoadSave.LVL_PICKED])) {
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_PICKED] = starsCountPickedUp.ToString ();
			}
			LoadSave.levelsData [currLevelNum] [LoadSave.LVL_STARS_TOTAL] = starsCountTotal.ToString ();
			if (score > prevscore) {
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_SCORE] = score.ToString ();
			} else {
				LoadSave.levelsData [currLevelNum] [LoadSave.LVL_SCORE] = prevscore.ToString ();
			}
			LoadSave.updatePrefs ();
		}

		LevelCompleteWindow.SetActive (true);
		LevelCompleteWindow.transform.localScale = new Vector3(0f, 0f, 0f);
		//Убирает элементы:
		//Оцените игру
        if ((LoadSave.loadRatedBefore()==1)||(currentLevelNumber<4)||(gameMode==LevelMain.GAME_MODE_ARENA) ){
			GameObject.Find("rate_game").transform.localScale = new Vector3(0f, 0f, 0f);
			GameObject.Find("rate_game_image").transform.localScale = new Vector3(0f, 0f, 0f);
			GameObject.Find("rate_game_button").transform.localScale = new Vector3(0f, 0f, 0f);
		}
		GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("levels_soon_text").GetComponent<Text>().text = Local.tr("new_levels_soon", "default");
        GameObject.Find("level_cmp_info_window").transform.localScale = new Vector3(0f, 0f, 0f);

        Text victoryText = LevelCmpText.GetComponent<Text>();

		// {N} in the localized text is replaced with the one-based level number in gold.
		victoryText.text = Local.tr ("level_complete", "default").Replace ("{N}", "<color=#ffd800ff>" + (getCurrentLevelNumber () + 1).ToString () + "</color>");

        levelCmpScoresText.text = Local.tr("time_bonus", "default") + "<color=#ffd800ff> +" + levelCompleteBonusScore + "</color>\n\r";
        if (starsCountPickedUp==starsCountTotal)
        {
            levelCmpScoresText.text += Local.tr("all_stars", "default") + " " + "<color=#ffd800ff>" + "+30%" + "</color>\n\r";
        }
        levelCmpScoresText.text += Local.tr("total_score", "default") + ": " + "<color=#ffd800ff>" + score + "</color>";
        if (score > prevscore)
        {
            levelCmpScoresText.text += "\n\r\n\r" + "<color=#ffd800ff>" + Local.tr("your_best_result", "default") + "</color>";
        }

		GameObject pauseButton = GameObject.Find("PauseButton");
		pauseButton.SetActive(false);

		// The victory sound volume is the global sound volume times the victory factor from
		// SoundManager.
		audioSource.PlayOneShot(victorySound, SoundManager.globSoundVol*SoundManager.vsVictory);

		LeanTween.scale(LevelCompleteWindow, new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LevelCmpNextBtn.transform.localScale = new Vector3(0f, 0f, 0f);
		LevelCmpRestartBtn.transform.localScale = new Vector3(0f, 0f, 0f);
		LevelCmpExitBtn.transform.localScale = new Vector3(0f, 0f, 0f);


		//Анимация звезд результата
		GameObject lvcmpStarGrey1 = GameObject.Find("lev_cmp_star_1_grey");
		GameObject lvcmpStarGrey2 = GameObject.Find("lev_cmp_star_2_grey");
		GameObject lvcmpStarGrey3 = GameObject.Find("lev_cmp_star_3_grey");
		GameObject lvcmpStarGrey4 = GameObject.Find("lev_cmp_star_4_grey");
		GameObject lvcmpStarGrey5 = GameObject.Find("lev_cmp_star_5_grey");
		GameObject removeAdsBtn = GameObject.Find("RemoveAdsBtn");
        LeanTween.scale(removeAdsBtn, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);

		GameObject [] lvstarsarr = {lvcmpStarGrey1,lvcmpStarGrey2,lvcmpStarGrey3,lvcmpStarGrey4,lvcmpStarGrey5};
		// Star i pops in at 0.5+0.2·i seconds, then shrinks to half size and rises to local Y 120
		// starting at 2.2+0.1·i seconds.
		for (int i = 0; i<lvstarsarr.Length; i++){
			lvstarsarr[i].transform.localScale = new Vector3(0f, 0f, 0f);
			LeanTween.scale(lvstarsarr[i], new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay((i)*0.2f + 0.5f);
			LeanTween.scale(lvstarsarr[i], new Vector3(0.5f,0.5f,0.5f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay((i)*0.1f + 2.2f);
			LeanTween.moveLocalY(lvstarsarr[i], 120f, 1f).setEase(LeanTweenType.easeOutElastic).setDelay((i)*0.1f + 2.2f);
		}

		//Выставляем подходящие звезды результата

		for (int i = 0; i<lvstarsarr.Length; i++){
			if (i>=starsCountPickedUp){
				lvstarsarr[i].GetComponent<Image> ().sprite = lvstarsarr[i].GetComponent<ImageLevelCmpStar> ().spriteGrey;
			}else{
				lvstarsarr[i].GetComponent<Image> ().sprite = lvstarsarr[i].GetComponent<ImageLevelCmpStar> ().spriteGolden;
			}
		}

		// Plays one clip per picked-star count from 1 to 5; a count of 0 plays no clip.
		switch(starsCountPickedUp){
			case 1:
				audioSource.PlayOneShot(star1, SoundManager.getFinalSoundVol(SoundManager.globSoundVol));
				break;
			case 2:
				audioSource.PlayOneShot(star2, SoundManager.getFinalSoundVol(SoundManager.globSoundVol));
				break;
			case 3: 
				audioSource.PlayOneShot(star3, SoundManager.getFinalSoundVol(SoundManager.globSoundVol));
				break;
			case 4:
				audioSource.PlayOneShot(star4, SoundManager.getFinalSoundVol(SoundManager.globSoundVol));
				break;
			case 5:
				audioSource.PlayOneShot(star5, SoundManager.getFinalSoundVol(SoundManager.globSoundVol));
				break;
		}

		//Кнопки
		LeanTween.scale(LevelCmpExitBtn, new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(4f);
		LeanTween.scale(LevelCmpRestartBtn, new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(4.2f);
		LeanTween.scale(LevelCmpNextBtn, new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(4.4f);

		//Разблокировка новой арены
		int unblockedArena = LoadSave.isUnblockArena(currentLevelNumber);
		int lastOpenedArenaIndex = LoadSave.loadLastOpenedArenaIndex();
		string breakingNews = string.Empty;
		if ((unblockedArena >= 0)&&(LevelMain.gameMode==LevelMain.GAME_MODE_ADV)&&(unblockedArena>lastOpenedArenaIndex)) {
			breakingNews = Local.tr("you_unblocked_arena","default");
            breakingNews = breakingNews.Replace("{N}", (unblockedArena + 1).ToString());
			if (unblockedArena!=-1){
				GameObject levCompInfoWindow = GameObject.Find("level_cmp_info_window");
				GameObject levCompInfoText = GameObject.Find("level_cmp_info_text");
				GameObject levCompInfoOkBtn = GameObject.Find("level_cmp_info_ok_btn");

				LeanTween.scale(levCompInfoWindow, new Vector3(1f,1f,1f), 0.1f).setEase(LeanTweenType.linear).setDelay(2.5f);
				levCompInfoText.GetComponent<Text>().text = breakingNews;
				levCompInfoOkBtn.GetComponent<Button>().onClick.AddListener(() => level_cmp_info_ok_btn_click());

				LoadSave.saveLastOpenedArenaIndex(unblockedArena);
			}
		}

		// Шеринг результатов:
		GameObject levelShareBtn = GameObject.Find("social_cmp_share"); 
		levelShareBtn.GetComponent<Button>().onClick.AddListener(() => SocialTools.share("https://google.com"));

		 //Achievements
		 
		//Пройти уровень
		Achievements.tryAchieve(1,currLevelNum+1,-1);
		//Пройти уровень определенным скином
		Achievements.tryAchieve(14,currLevelNum+1,skinIndex);
		//Завершить игру определенным скином
		Achievements.tryAchieve(8,skinIndex,-1);
		//Набрать всего очков
		Achievements.tryAchieve(10,LoadSave.loadTotalScore(),-1);
		//Затратить времени
		Achievements.tryAchieve(11,(int)timer,-1);
		//Собрать всего звезд
		Achievements.tryAchieve(12,LoadSave.loadCollectedStars(),-1);
		//Сломать всего льдин
		Achievements.tryAchieve(13,currLevelNum+1,iceBreakCount);
		//Подобрать все звезды уровня
		Achievements.tryAchieve(15,currLevelNum+1,starsCountPickedUp);

		//Лидерборд
		int personalHighscore = LoadSave.loadTotalScore();

        Social.ReportScore(personalHighscore, "LEADERBOARD_ID_OVERALL", success => { });

        // For premium players the remove-ads button, tweened in above, is moved far off screen.
        if (HomeMenu.isPremium)
        {
            GameObject.Find("RemoveAdsBtn").transform.localPosition = new Vector3(-10000, -10000, 0);
        }

    }

    /// <summary>
    /// Marks the current level as open without touching its time, stars or score, records any arena
    /// this level unlocks without a popup, then goes on as if the next-level button had been
    /// pressed.
    /// </summary>
    public void skipLevel()
    {
        int currLevelNum = currentLevelNumber;

        //Инициализация значений рекордов если нужно
        if (LoadSave.levelsData[currLevelNum] == null)
        {
            if (PlayerPrefs.HasKey("lvl" + currLevelNum))
            {
                string levelDataStr = PlayerPrefs.GetString("lvl" + currLevelNum);
                string[] levelData = LoadSave.decodeLevelData(levelDataStr);
                LoadSave.levelsData[currLevelNum] = new string[LoadSave.TOTAL_LEVEL_SAVE_ITEMS];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_OPEN] = levelData[LoadSave.LVL_OPEN];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_TIMER] = levelData[LoadSave.LVL_TIMER];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_PICKED] = levelData[LoadSave.LVL_PICKED];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_STARS_TOTAL] = levelData[LoadSave.LVL_STARS_TOTAL];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_SCORE] = levelData[LoadSave.LVL_SCORE];
            }
            else
            {
                LoadSave.levelsData[currLevelNum] = new string[LoadSave.TOTAL_LEVEL_SAVE_ITEMS];
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_OPEN] = "0";
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_TIMER] = "0";
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_PICKED] = "0";
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_STARS_TOTAL] = "0";
                LoadSave.levelsData[currLevelNum][LoadSave.LVL_SCORE] = "0";
            }
        }

        if (LoadSave.levelsData[currLevelNum] != null)
        {
            LoadSave.levelsData[currLevelNum][LoadSave.LVL_OPEN] = "1";
            LoadSave.updatePrefs();
        }

        //Разблокировка новой арены
        int unblockedArena = LoadSave.isUnblockArena(currentLevelNumber);
        int lastOpenedArenaIndex = LoadSave.loadLastOpenedArenaIndex();
        string breakingNews = string.Empty;
        if ((unblockedArena >= 0) && (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) && (unblockedArena > lastOpenedArenaIndex))
        {
            breakingNews = Local.tr("you_unblocked_arena", "default");
            breakingNews = breakingNews.Replace("{N}", (unblockedArena + 1).ToString());
            if (unblockedArena != -1)
            {
                LoadSave.saveLastOpenedArenaIndex(unblockedArena);
            }
        }
        // nextLevelClicked may still show an interstitial ad before loading the next scene.
        this.nextLevelClicked();
    }

    /// <summary>
    /// Dismisses the arena-unlocked popup by shrinking it to zero scale.
    /// </summary>
    private void level_cmp_info_ok_btn_click()
    {
        GameObject levCompInfoWindow = GameObject.Find("level_cmp_info_window");
        levCompInfoWindow.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Saves the arena result and shows a two-button result window with no stars and no next
    /// button, then reports this run's score to a leaderboard chosen by arena index.
    /// </summary>
    private void victoryArena()
    {
		int currLevelNum = currentArenaNumber;
		int prevscore = 0;

		LevelCmpExitBtn.transform.localPosition = new Vector3(-95, LevelCmpExitBtn.transform.localPosition.y, 0);
		LevelCmpRestartBtn.transform.localPosition = new Vector3(95, LevelCmpRestartBtn.transform.localPosition.y, 0);

		// Unlike victoryLevel, the arena row is not created here; when it is missing, nothing is
		// saved and the previous best counts as 0.
		if (LoadSave.arenaData [currLevelNum] != null) {

			prevscore = int.Parse (LoadSave.arenaData [currLevelNum] [LoadSave.LVL_SCORE]);

			LoadSave.arenaData [currLevelNum] [LoadSave.LVL_PASSED] = "1";
			LoadSave.arenaData [currLevelNum] [LoadSave.LVL_TIMER] = ((int)timer).ToString();
			if (starsCountPickedUp > int.Parse (LoadSave.arenaData [currLevelNum] [LoadSave.LVL_PICKED])) {
				LoadSave.arenaData [currLevelNum] [LoadSave.LVL_PICKED] = starsCountPickedUp.ToString ();
			}
			LoadSave.arenaData [currLevelNum] [LoadSave.LVL_STARS_TOTAL] = starsCountTotal.ToString ();
			if (score > prevscore) {
				LoadSave.arenaData [currLevelNum] [LoadSave.LVL_SCORE] = score.ToString ();
			} else {
				LoadSave.arenaData [currLevelNum] [LoadSave.LVL_SCORE] = prevscore.ToString ();
			}
            LoadSave.updatePrefs();
		}

		LevelCompleteWindow.SetActive (true);
		Text victoryText = LevelCmpText.GetComponent<Text>();
		GameObject.Find("rate_game").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find("rate_game_image").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find("rate_game_button").transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("level_cmp_info_window").transform.localScale = new Vector3(0f, 0f, 0f);
        victoryText.text = Local.tr("arena", "default") + " <color=#ffd800ff>" + (getCurrentArenaNumber() + 1).ToString() + "</color>";

        levelCmpScoresText.text = Local.tr("total_score", "default") + ": " + "<color=#ffd800ff>" + score + "</color>";
        if (score > prevscore)
        {
            levelCmpScoresText.text += "\n\r\n\r" + "<color=#ffd800ff>" + Local.tr("your_best_result", "default") + "</color>";
        }

		GameObject pauseButton = GameObject.Find("PauseButton");
		pauseButton.SetActive(false);

		audioSource.PlayOneShot(victorySound, SoundManager.globSoundVol*SoundManager.vsVictory);

		LevelCompleteWindow.transform.localScale = new Vector3(0f, 0f, 0f);
		LeanTween.scale(LevelCompleteWindow, new Vector3(1f,1f,1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.scale(LevelCmpNextBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);

		//Анимация звезд результата
		GameObject lvcmpStarGrey1 = GameObject.Find("lev_cmp_star_1_grey");
		GameObject lvcmpStarGrey2 = GameObject.Find("lev_cmp_star_2_grey");
		GameObject lvcmpStarGrey3 = GameObject.Find("lev_cmp_star_3_grey");
		GameObject lvcmpStarGrey4 = GameObject.Find("lev_cmp_star_4_grey");
		GameObject lvcmpStarGrey5 = GameObject.Find("lev_cmp_star_5_grey");
		GameObject removeAdsBtn = GameObject.Find("RemoveAdsBtn");
        LeanTween.scale(removeAdsBtn, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);

		GameObject [] lvstarsarr = {lvcmpStarGrey1,lvcmpStarGrey2,lvcmpStarGrey3,lvcmpStarGrey4,lvcmpStarGrey5};
		for (int i = 0; i<lvstarsarr.Length; i++){
			lvstarsarr[i].transform.localScale = new Vector3(0f, 0f, 0f);
		}

        //Отправить очки в лидерборд

        string leaderboardid = "";

		
		// Arena indexes 0 to 5 map to the six arena leaderboard ids; any other index leaves the id
		// empty.
		switch (currLevelNum){
		case 0:
			leaderboardid =  "LEADERBOARD_ID_ARENA_1";
			break;
		case 1:
			leaderboardid =  "LEADERBOARD_ID_ARENA_2";
			break;
		case 2:
			leaderboardid =  "LEADERBOARD_ID_ARENA_3";
			break;
		case 3:
			leaderboardid =  "LEADERBOARD_ID_ARENA_4";
			break;
		case 4:
			leaderboardid =  "LEADERBOARD_ID_ARENA_5";
			break;
		case 5:
			leaderboardid =  "LEADERBOARD_ID_ARENA_6";
			break;
		}
		
		Social.ReportScore(score, leaderboardid, success => { });
        if (HomeMenu.isPremium)
        {
            GameObject.Find("RemoveAdsBtn").transform.localPosition = new Vector3(-10000, -10000, 0);
        }
    }
	
	/// <summary>
	/// Shows the game-over canvas once per run: the buttons pop in, a random help tip appears if
	/// help is on, and the Pivot object's sound is stopped.
	/// </summary>
	private void gameOverLevel(){
		if (isGameOverExec == false) {
			audioSource.PlayOneShot (gameOverSound, SoundManager.globSoundVol * SoundManager.vsGameOver);
			LevelEndCanvas.SetActive (true);

			if (gameoverHelpObj == null) {
				gameoverHelpObj = GameObject.Find ("LevelEndHelp");
			}

            GameObject skipLevelBtn = GameObject.Find("SkipLevelBtn");

            LeanTween.scale(RestartButton, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
            LeanTween.scale(MenuButton, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
            LeanTween.scale(skipLevelBtn, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);

            LeanTween.scale(RestartButton, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
            LeanTween.scale(MenuButton, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);
            LeanTween.scale(skipLevelBtn, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(1f);

            // Tips are shown only when the help setting is "on".
            if (LoadSave.loadHelp() == "on")
            {
                gameoverHelpObj.GetComponent<Text>().text = Help.getRandomHelp();
                LeanTween.scale(gameoverHelpObj, new Vector3(0f, 0f, 0f), 0f).setEase(LeanTweenType.easeOutElastic).setDelay(0f);
                LeanTween.scale(gameoverHelpObj, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic).setDelay(0.3f);
            }
            

            cameraPivot = GameObject.Find("Pivot");
            cameraPivot.GetComponent<AudioSource>().Stop();

            // On the last level there is nothing to skip to, so the skip button is removed.
            if (currentLevelNumber>=LoadSave.totalLevels-1){
                skipLevelBtn.SetActive(false);
            }


			isGameOverExec = true;
		}
	}

    /// <summary>
    /// Scene names are one-based, so from index i the next scene is "lev"+(i+2): index 0 leads to
    /// "lev2". The last level shows the "new levels soon" panel instead of loading.
    /// </summary>
    public void nextLevelClicked()
    {
        if (currentLevelNumber >= LoadSave.totalLevels - 1)
        {
            GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(1f, 1f, 1f);
            return;
        }

        // Premium players never see the interstitial; the ad time is still recorded.
        if (HomeMenu.isPremium)
        {
            LoadSave.saveLastAdTimeNow();
            Application.LoadLevel("lev" + (currentLevelNumber + 2));
            return;
        }

        // When an ad is due, this instance is handed to AdsTools and the interstitial is
        // requested. If none could be shown, the next scene loads at once. The ad time is saved in
        // both cases.
        if (AdsTools.checkIfTimeForAds())
        {
            AdsTools.levelMain = this;
            bool isAd = AdsTools.showInterstitialAd();
            if (!isAd)
            {
                Application.LoadLevel("lev" + (currentLevelNumber + 2));
            }
            LoadSave.saveLastAdTimeNow();
        }
        else
        {
            Application.LoadLevel("lev" + (currentLevelNumber + 2));
        }
    }

    /// <summary>
    /// Loads the next scene without any ad check, with the same last-level guard as
    /// nextLevelClicked.
    /// </summary>
    public void nextLevelAfterAd()
    {
        if (currentLevelNumber >= LoadSave.totalLevels - 1)
        {
            GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(1f, 1f, 1f);
            return;
        }
        Application.LoadLevel("lev" + (currentLevelNumber + 2));
    }

	/// <summary>
	/// Reloads the current scene; the new Start resets time, pause and score.
	/// </summary>
	public void restartLevelClicked(){
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// Unpauses before reloading, since the statics and timeScale outlive the scene.
	/// </summary>
	public void restartClicked() { 
		alreadyPaused = false; 
		Time.timeScale = 1; 
		PauseCanvas.SetActive(false); 
		Application.LoadLevel(Application.loadedLevelName); 
	}

	/// <summary>
	/// In an arena with the player still active, the first press unpauses and deactivates the
	/// player, which Update treats as the end of the run, so the result window follows about a
	/// second later. A press after that returns to the menu.
	/// </summary>
	public void exitClicked() {
		if (gameMode == LevelMain.GAME_MODE_ADV) {
			Application.LoadLevel ("Menu");
		} else {
			if (player.activeSelf == true) {
				pauseClicked ();
				player.SetActive (false);
			} else {
				Application.LoadLevel ("Menu");
			}
		}
    }

	/// <summary>
	/// Toggles the pause menu, keeping alreadyPaused, Time.timeScale and the pause canvas in step.
	/// </summary>
	public void pauseClicked() {
		if(alreadyPaused) {
			alreadyPaused = false; 
			Time.timeScale = 1;
			PauseCanvas.SetActive(false);
		} else {
			alreadyPaused = true; 
			Time.timeScale = 0;
			PauseCanvas.SetActive(true);
		}
	}

    /// <summary>
    /// Leaves pause so the camera settings can be adjusted with the game running.
    /// </summary>
    public void pauseCameraClicked()
    {
        alreadyPaused = false;
        Time.timeScale = 1;
        PauseCanvas.SetActive(false);

        PauseCanvas.SetActive(false);

        showCameraSettings();
    }

    /// <summary>
    /// Toggles pause on P. It tests Time.timeScale rather than alreadyPaused and sets both,
    /// together with the pause canvas.
    /// </summary>
    private IEnumerator PauseCoroutine() { 
		while(true) { 
			if(Input.GetKeyDown(KeyCode.P)) { 
				if(Time.timeScale == 0) { 
					Time.timeScale = 1; 
					PauseCanvas.SetActive(false);
					alreadyPaused = false;
				} else { 
					Time.timeScale = 0;
					PauseCanvas.SetActive(true);
					alreadyPaused = true;
				} 
			} 
			yield return null; 
		} 
	}

	public static int getCurrentLevelNumber(){
		// Drops the first three characters of the scene name and parses the rest as a one-based
		// number: "lev12" gives index 11. A name without a number there makes int.Parse throw.
		string temp = Application.loadedLevelName.Substring(3);
		int index = int.Parse(temp) - 1;
		return index;
	}

	public static int getCurrentArenaNumber(){
		// Characters from index 10 onward must be the one-based arena number, which is returned
		// zero-based.
		string temp = Application.loadedLevelName.Substring(10);
		int index = int.Parse(temp) - 1;
		return index;
	}

	/// <summary>
	/// Writes the score with a bullet prefix and gives it a 0.4-second shrink-and-return pulse,
	/// unless a tween is already running on it. The combo text is shown only for a combo above 1,
	/// for example "x3".
	/// </summary>
	public static void updateScoreGUI()
	{
		if (scoreText == null)
		{
			scoreText = GameObject.Find("ScoreCounter");
		}
		if (scoreTextTxt == null)
		{
			scoreTextTxt = scoreText.GetComponent<Text>();
		}
		if (scoreComboText == null)
		{
			scoreComboText = GameObject.Find("ComboCounterText");
		}
		if (scoreComboTextTxt == null)
		{
			scoreComboTextTxt = scoreComboText.GetComponent<Text>();
		}

        scoreTextTxt.text = "• " + score;
        if (!LeanTween.isTweening(scoreText))
        {
            LeanTween.scale(scoreText, new Vector3(0.75f, 0.75f, 0.75f), 0.2f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
            LeanTween.scale(scoreText, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeInOutSine).setDelay(0.2f);
        }

        if (comboStarCounter > 1)
        {
            scoreComboTextTxt.text = "x" + comboStarCounter;

            if (!LeanTween.isTweening(scoreComboText))
            {
                LeanTween.scale(scoreComboText, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeInOutSine).setDelay(0f);
            }
            isComboTextHidden = false;

        }
        
	}

	/// <summary>
	/// Places the next pooled label at the screen point of a world position and animates it. Combo
	/// labels are red ("X3 +500"), plain ones yellow ("+1000"), and custom text overrides both in
	/// white.
	/// </summary>
	public static void showScorePickInfo(int scoreToAdd, Vector3 eventPosition, bool isCombo = false, int comboCount = 1, string customtext = "", float delay = 0)
	{
		if (canv == null) {
			canv = GameObject.Find ("Canvas");
		}

		if (MainCam == null)
		{
			MainCam = GameObject.Find("MainCamera").GetComponent<Camera>();
		}


		// Screen coordinates are shifted so the middle of the screen is 0,0: at 1280×720, screen
		// point (800,500) becomes (160,140).
		Vector3 rayonscreenpos = MainCam.WorldToScreenPoint(eventPosition);

		float eventposx = rayonscreenpos.x - Screen.width/2;
		float eventposy = rayonscreenpos.y - Screen.height/2;


		GameObject pooledScorePickInfo = thisRef.scorePickInfoPool[thisRef.currentPickInfoIndex];
		thisRef.currentPickInfoIndex++;
		if (thisRef.currentPickInfoIndex >= 9) {
            thisRef.currentPickInfoIndex = 0;
		}

        pooledScorePickInfo.transform.SetParent(canv.transform);
        pooledScorePickInfo.GetComponent<RectTransform>().localPosition = new Vector3(eventposx, eventposy, 0);

		if (isCombo)
		{
			pooledScorePickInfo.GetComponent<Text> ().color = Color.red;
			pooledScorePickInfo.GetComponent<Text> ().text = "X"+comboCount+" +" + scoreToAdd;
		}
		else
		{
			pooledScorePickInfo.GetComponent<Text> ().color = Color.yellow;
			pooledScorePickInfo.GetComponent<Text> ().text = "+" + scoreToAdd;
		}

		if (customtext != string.Empty) {
			pooledScorePickInfo.GetComponent<Text> ().color = Color.white;
			pooledScorePickInfo.GetComponent<Text> ().text = customtext;
			// Custom text is animated in arenas and on every adventure level except index 0; on
			// that first level it is hidden at once.
			bool isActiveGUI = (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) && (LevelMain.getCurrentLevelNumber () != 0);
			if (LevelMain.gameMode == LevelMain.GAME_MODE_ARENA) {
				isActiveGUI = true;
			}
			if (isActiveGUI) {
				LeanTween.scale (pooledScorePickInfo, new Vector3 (0f, 0f, 0f), 0f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
				LeanTween.scale (pooledScorePickInfo, new Vector3 (1.5f, 1.5f, 1.5f), 1f).setEase (LeanTweenType.easeInOutSine).setDelay (delay);
				// Adding the half-screen back turns the target into screen pixels 50 above the
				// event point; plain score labels rise 100 instead. The delay argument affects
				// custom text only.
				LeanTween.move (pooledScorePickInfo, new Vector2 (eventposx + Screen.width / 2, eventposy + Screen.height / 2 + 50), 1f).setEase (LeanTweenType.easeInOutSine).setDelay (delay);
				LeanTween.scale (pooledScorePickInfo, new Vector3 (0f, 0f, 0f), 1f).setEase (LeanTweenType.easeInOutSine).setDelay (1 + delay);
			} else {
				LeanTween.scale (pooledScorePickInfo, new Vector3 (0f, 0f, 0f), 0f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
				LeanTween.move (pooledScorePickInfo, new Vector2 (eventposx + Screen.width / 2, eventposy + Screen.height / 2 + 50), 0f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
				LeanTween.scale (pooledScorePickInfo, new Vector3 (0f, 0f, 0f), 0f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
			}

		} else {
			LeanTween.scale (pooledScorePickInfo, new Vector3 (1.5f, 1.5f, 1.5f), 0.6f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
			LeanTween.move (pooledScorePickInfo, new Vector2 (eventposx + Screen.width / 2, eventposy + Screen.height / 2 + 100), 0.8f).setEase (LeanTweenType.easeInOutSine).setDelay (0f);
			LeanTween.scale (pooledScorePickInfo, new Vector3 (0f, 0f, 0f), 0.6f).setEase (LeanTweenType.easeInOutSine).setDelay (0.6f);
		}
	}

    /// <summary>
    /// Applies the slider value live without saving it; only cameraSettingSaveClick saves.
    /// </summary>
    private void cameraSliderChanged()
    {
        cameraDistanceSetting = CameraSlider.GetComponent<Slider>().value;
        setCameraZPosition(cameraDistanceSetting);
    }

    /// <summary>
    /// Applies the slider value, saves it as the zoom setting and hides the camera panel.
    /// </summary>
    private void cameraSettingSaveClick()
    {
        float cameraSliderValue = CameraSlider.GetComponent<Slider>().value;
        cameraDistanceSetting = cameraSliderValue;
        setCameraZPosition(cameraDistanceSetting);
        LoadSave.saveCameraZoom(cameraSliderValue);
        hideCameraSettings();
    }

    /// <summary>
    /// Z equals 5.5 plus (setting − 1) × 7: setting 1 gives 5.5, 0.5 gives 2.0 and 1.5 gives 9.0.
    /// The branch for values other than 1 gives the same result as the zero default. X and Y come
    /// from the default fields.
    /// </summary>
    public void setCameraZPosition(float positionSettings)
    {
        float cameraPosZmin = 5.5f;
        float cameraPosZDiff = 7f;

        float zoomSetting = 0;
        if ((positionSettings < 1f) || (positionSettings > 1f))
        {
            zoomSetting = ((1 - positionSettings) * -1);
        }

        zoomSetting = zoomSetting * cameraPosZDiff;
        float newZpos = cameraPosZmin + zoomSetting;

        Vector3 posvect = new Vector3(cameraPosXDefault, cameraPosYDefault, newZpos);
        mainCamGameObj.transform.localPosition = posvect;
    }

    /// <summary>
    /// Maps a short type code to a page address. "sh" goes to SocialTools.share, and every other
    /// code opens its page through Application.OpenURL; an unknown code leaves the address empty.
    /// </summary>
    public void socialClick(string type){
        string url = string.Empty;
        switch(type){
            case "fb":
                url = "https://facebook.com/examplegame";
                break;
            case "tw":
                url = "https://twitter.com/ExampleGame";
                break;
            case "vk":
                url = "https://vk.com/example_game";
                break;
            case "in":
                url = "https://www.instagram.com/examplegame";
                break;
            case "sh":
                url = "https://google.com";
                break;
        }
        if (type=="sh"){
            SocialTools.share(url);
        }else{
            Application.OpenURL(url);
        }
        
    }

    /// <summary>
    /// Dismisses the "new levels soon" panel by shrinking it to zero scale.
    /// </summary>
    public void socialBackClick(){
        GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(0f, 0f, 0f);
    }

	
}

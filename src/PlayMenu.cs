/*
 * Controls the level selection screen, which shows six level buttons named lsb1 to lsb6. In
 * adventure mode, paging moves LoadSave.currentPage, reloads that page's data and refills the
 * buttons from LoadSave.levelsData with progress, score and lock state. In arena mode the same six
 * buttons are filled from LoadSave.arenaData instead. The mode lives in the static
 * LevelMain.gameMode. Buttons are hidden by zero scale and brought back with LeanTween scale
 * animations; tween ids are kept in Tweens so running ones can be cancelled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayMenu : MonoBehaviour {
	public AudioClip buttonClick;
	public AudioSource mainMenuAs;
	/// <summary>
	/// Shown in the score label when returning from arena mode; this class only reads it.
	/// </summary>
	public static int totalScore=0;
	/// <summary>
	/// These are the six level-button objects, looked up by name in Start and scaled to hide or
	/// reveal them.
	/// </summary>
	private GameObject lsb1Obj;
	private GameObject lsb2Obj;
	private GameObject lsb3Obj;
	private GameObject lsb4Obj;
	private GameObject lsb5Obj;
	private GameObject lsb6Obj;
	/// <summary>
	/// Title text that switches between the adventure and arena prompts.
	/// </summary>
	private GameObject chooseLevelObj;
	
	// Use this for initialization
	void Start () {
		// updateButtonsData looks the buttons up by name itself, so it can run before these fields
		// are cached.
		updateButtonsData ();
		mainMenuAs = this.gameObject.GetComponent<AudioSource> ();
		lsb1Obj = GameObject.Find("lsb1");
		lsb2Obj = GameObject.Find("lsb2");
		lsb3Obj = GameObject.Find("lsb3");
		lsb4Obj = GameObject.Find("lsb4");
		lsb5Obj = GameObject.Find("lsb5");
		lsb6Obj = GameObject.Find("lsb6");
		// Zero-duration scale tweens hide all six buttons at once. They stay hidden until a page
		// change or a mode switch animates them back in.
		LeanTween.scale(lsb1Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb2Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb3Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb4Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb5Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb6Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		chooseLevelObj = GameObject.Find ("chooseLevel");
		// The preloader and the "new levels soon" panel are hidden by zero scale rather than
		// deactivation, so they stay findable by name later.
		GameObject.Find("preloader").transform.localScale = new Vector3(0,0,0);
		GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(0,0,0);
		GameObject.Find ("levels_soon_text").GetComponent<Text> ().text = Local.tr ("new_levels_soon", "default");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playMenuLeftClick() {
		playMenuPagerClick(-1);
	}

	public void playMenuRightClick() {
		playMenuPagerClick(1);
	}
	
	/// <summary>
	/// dir is -1 or +1 from the arrow buttons. The page is clamped to 0..totalPages-1, and hitting
	/// either end skips the animation and click sound. Going past the last page also shows the "new
	/// levels soon" panel. For example, with totalPages 3 on page 2, a right click gives 3, which
	/// is clamped back to 2 and opens the panel. The data reload and button refresh run in every
	/// case, even when clamped.
	/// </summary>
	public void playMenuPagerClick(int dir) {
		LoadSave.currentPage += 1*dir;
		bool toTween = true;
		if (LoadSave.currentPage < 0) {
			toTween = false;
			LoadSave.currentPage = 0;
		}
		if (LoadSave.currentPage > LoadSave.totalPages-1) {
			toTween = false;
			LoadSave.currentPage = LoadSave.totalPages-1;
			GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(1,1,1);
		}
		if (toTween) {
			// Running reveal tweens are cancelled by their saved ids before restarting, so rapid
			// clicks don't leave two scale tweens on one button.
			int tweenTouch = Tweens.getTweenId("lsb1Obj");
			LeanTween.cancel(tweenTouch);
			tweenTouch = Tweens.getTweenId("lsb2Obj");
			LeanTween.cancel(tweenTouch);
			tweenTouch = Tweens.getTweenId("lsb3Obj");
			LeanTween.cancel(tweenTouch);
			tweenTouch = Tweens.getTweenId("lsb4Obj");
			LeanTween.cancel(tweenTouch);
			tweenTouch = Tweens.getTweenId("lsb5Obj");
			LeanTween.cancel(tweenTouch);
			tweenTouch = Tweens.getTweenId("lsb6Obj");
			LeanTween.cancel(tweenTouch);
			// The buttons snap to zero, then spring back to full size after 0.1 s. The new tween
			// ids are stored under the same keys for the next cancel.
			LeanTween.scale(lsb1Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb2Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb3Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb4Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb5Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb6Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			Tweens.saveTweenId ("lsb1Obj", LeanTween.scale (lsb1Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			Tweens.saveTweenId ("lsb2Obj", LeanTween.scale (lsb2Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			Tweens.saveTweenId ("lsb3Obj", LeanTween.scale (lsb3Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			Tweens.saveTweenId ("lsb4Obj", LeanTween.scale (lsb4Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			Tweens.saveTweenId ("lsb5Obj", LeanTween.scale (lsb5Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			Tweens.saveTweenId ("lsb6Obj", LeanTween.scale (lsb6Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f));
			mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol*SoundManager.vsButtonClick);
		}
		// Level data for the selected page is loaded before the buttons are refilled from
		// LoadSave.levelsData.
		LoadSave.loadLevels (LoadSave.currentPage);
		updateButtonsData ();
	}

	/// <summary>
	/// Fills the six buttons for the current page. Level indices run from fromLevel to toLevel
	/// inclusive. Page 0 is fixed at 0..5; other pages use levelsPerPage, so page 2 with 6 per page
	/// gives 12..17. levelsData is indexed by absolute level number, while n maps each level to
	/// lsb1, lsb2 and so on in order.
	/// </summary>
	public void updateButtonsData()
	{
		int currentPage = 0;
		currentPage = LoadSave.currentPage;
		int fromLevel = 0;
		int toLevel = 5;
		if (currentPage > 0) {
			fromLevel = currentPage*LoadSave.levelsPerPage;
			toLevel = fromLevel + LoadSave.levelsPerPage-1;
		}
		string isFinished = "0";
		string progress = "0";
		string progressMax = "5";
		string levelScore = "0";
		// A level y is unlocked when y <= lastOpened+1, meaning every completed level plus the
		// next one. For example, lastOpened 3 opens levels 0..4 and locks 5.
		int lastOpened = LoadSave.getMaxLevelCompletedIndex ();
		int n = 1;
		for (int y = fromLevel; y <= toLevel; y++) {
			isFinished = LoadSave.levelsData[y][LoadSave.LVL_OPEN];
			progress = LoadSave.levelsData[y][LoadSave.LVL_PICKED];
			progressMax = LoadSave.levelsData[y][LoadSave.LVL_STARS_TOTAL];
			levelScore = LoadSave.levelsData[y][LoadSave.LVL_SCORE];
			GameObject lsb = GameObject.Find("lsb"+n);
			foreach (Transform child in lsb.transform) {
				switch(child.gameObject.name) {
				case "Text":
					Text txt = child.gameObject.GetComponent<Text>();
					// A zero star total in the data is displayed as 5.
					if (progressMax == "0") {
						progressMax = "5";
					}
					// A full count is left untagged, so the Text component's own color applies; an
					// incomplete count is wrapped in a white color tag.
					if (progress == progressMax) {
						txt.text = progress+"/"+progressMax;
					} else {
						txt.text = "<color=#ffffffff>"+progress+"/"+progressMax+"</color>";
					}
					break;
				case "star":
					// The star icon under each button is shown at 0.3 scale in adventure mode.
					child.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
					break;
				case "level0":
					Button mainButton = child.gameObject.GetComponent<Button>();
					// The lock icon is taken as the third Image under the button root, so it
					// depends on the child order in the hierarchy.
					Image[] aI=lsb.GetComponentsInChildren<Image>();
					Image ImLock=aI[2];
					// isArena stays false here, so a locked button is always non-interactable.
					bool isArena = false;
					// Premium lifts lastOpened to 100, which opens every level up to index 101.
					if (HomeMenu.isPremium) {
						lastOpened = 100;
					}
					if (y > lastOpened+1) {
						mainButton.interactable = isArena;
						ImLock.gameObject.transform.localScale = new Vector3(1,1);
					} else {
						mainButton.interactable = true;
						ImLock.gameObject.transform.localScale = new Vector3(0,0);
					}
					if (lastOpened==-1 && y==1) {
						mainButton.interactable = isArena;
						ImLock.gameObject.transform.localScale = new Vector3(1,1);
					}
					foreach (Transform grandChild in child.transform) {
						switch(grandChild.gameObject.name) {
						case "Text":
							Text txt2 = grandChild.gameObject.GetComponent<Text>();
							// isFinished comes from the LVL_OPEN column. "1" shows the 1-based
							// number with the score in gold, for example y 12 shows "#13";
							// anything else shows a dash.
							if (isFinished=="1") {
								txt2.text = "#"+(y+1)+"\n<color=#ffd800ff>"+levelScore+"</color>";
							} else {
								txt2.text = "#"+(y+1)+"\n -";
							}
							break;
						}
					}
					break;
				}
			}
			n++;
		}
	}
	
	/// <summary>
	/// Fills the same six buttons from the first six arena entries, whatever the current page. The
	/// text and star are cleared, and the lock state follows the arena's own last-opened index.
	/// Unlike adventure mode, only entries up to lastOpened are open, not one beyond: lastOpened 2
	/// opens arenas 0..2 and locks 3..5. A value of -1 locks all of them, and premium lifts the
	/// index to 100.
	/// </summary>
	public void updateButtonsDataArena()
	{
		int fromLevel = 0;
		int toLevel = 5;
		string isFinished = "0";
		string levelScore = "0";
		
		int n = 1;
		int lastOpened = LoadSave.loadLastOpenedArenaIndex ();
		// j advances once for each Text label found under a level0 child, and it is the index
		// compared against lastOpened.
		int j = 0;
		if (HomeMenu.isPremium) {
			lastOpened = 100;
		}
		bool isArena = false;
		for (int y = fromLevel; y <= toLevel; y++) {
			isFinished = LoadSave.arenaData[y][LoadSave.LVL_PASSED];
			levelScore = LoadSave.arenaData[y][LoadSave.LVL_SCORE];
			GameObject lsb = GameObject.Find("lsb"+n);
			foreach (Transform child in lsb.transform) {
				switch(child.gameObject.name) {
				case "Text":
					Text txt = child.gameObject.GetComponent<Text>();
					txt.text = string.Empty;
					break;
				case "star":
					child.transform.localScale = new Vector3(0,0,0);
					break;
				case "level0":
					Button mainButton = child.gameObject.GetComponent<Button>();
					Image[] aI=lsb.GetComponentsInChildren<Image>();
					Image ImLock=aI[2];
					// The button starts interactable with its lock shown; the Text case below
					// settles the final state, so a button without that label keeps this default.
					mainButton.interactable = true;
					ImLock.gameObject.transform.localScale = new Vector3(1,1);
					foreach (Transform grandChild in child.transform) {
						switch(grandChild.gameObject.name) {
						case "Text":
							Text txt2 = grandChild.gameObject.GetComponent<Text>();
							if (isFinished=="1") {
								// Finished arenas show their score in gold at size 30.
								txt2.text = "#"+(y+1)+"\n<color=#ffd800ff><size=30>"+levelScore+"</size></color>";
							} else {
								txt2.text = "#"+(y+1)+"\n -";
							}
							if (j<=lastOpened) {
								mainButton.interactable = true;
								ImLock.gameObject.transform.localScale = new Vector3(0,0);
							} else {
								mainButton.interactable = isArena;
								ImLock.gameObject.transform.localScale = new Vector3(1,1);
							}
							if (lastOpened==-1) {
								mainButton.interactable = isArena;
								ImLock.gameObject.transform.localScale = new Vector3(1,1);
							}
							j++;
							break;
						}
					}
					break;
				}
			}
			n++;
		}
	}

	/// <summary>
	/// In adventure mode, back leaves for the home canvas. From arena mode it only switches back to
	/// adventure mode, refilling the buttons and restoring the arrows, arena button, score and star
	/// counters that playMenuArenaClick hid.
	/// </summary>
	public void playMenuBackClick() {
		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol*SoundManager.vsButtonClick);
		if (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) {
			this.gameObject.SetActive(false);
			MenuMainData.homeCanvas.SetActive(true);
		} else {
			LevelMain.gameMode = LevelMain.GAME_MODE_ADV;
			updateButtonsData ();
			GameObject btnLeft=GameObject.Find("btn_left");
			GameObject btnRight=GameObject.Find("btn_right");
			GameObject btnArena=GameObject.Find("btn_arena");
			Text txt = chooseLevelObj.GetComponent<Text> ();
			txt.text = Local.tr("choose_level", "default");
			// The score uses the "#,##0" format, so 12345 shows as "12,345" with the current
			// culture's group separator.
			GameObject.Find ("play_canvas_score").GetComponent<Text> ().text = Local.tr ("total_score_short", "default") + ": <color=#ffd800ff>" + totalScore.ToString ("#,##0")+ "</color>";
			// The collected and total stars are shown in gold as "collected/total".
			GameObject.Find ("play_canvas_stars").GetComponent<Text> ().text = "<color=#ffd800ff>" + LoadSave.loadCollectedStars ().ToString () +"/"+ LoadSave.loadTotalStars ().ToString () +"</color>";
			LeanTween.scale(lsb1Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb2Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb3Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb4Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb5Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb6Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
			LeanTween.scale(lsb1Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(lsb2Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(lsb3Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(lsb4Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(lsb5Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(lsb6Obj,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
			LeanTween.scale(btnLeft,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0);
			LeanTween.scale(btnRight,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0);
			LeanTween.scale(btnArena,new Vector3(1,1,1),0.3f).setEase(LeanTweenType.easeOutElastic).setDelay(0);
			GameObject.Find ("play_canvas_score").transform.localScale = new Vector3(1,1,1);
			GameObject.Find ("play_canvas_stars").transform.localScale = new Vector3(1,1,1);
			// The star icon returns to half size, matching its size in adventure mode.
			GameObject.Find ("play_canvas_star").transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		}
	}

	public void playMenuSoonBackClick() {
		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol*SoundManager.vsButtonClick);
		// Only the panel is hidden; the page stays clamped at the last one.
		GameObject.Find("levels_soon_panel").transform.localScale = new Vector3(0,0,0);
	}

	/// <summary>
	/// Switches to arena mode. The title shows the choose_arena text if any arena is open (index
	/// &gt;= 0), and the blocked text otherwise. The buttons are hidden, refilled from arena data
	/// while hidden, then sprung back in. The paging arrows, arena button and score/star row are
	/// shrunk away, since arena mode always uses one fixed set of six.
	/// </summary>
	public void playMenuArenaClick() {
		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol*SoundManager.vsButtonClick);

		LevelMain.gameMode = LevelMain.GAME_MODE_ARENA;
	
		Text txt = chooseLevelObj.GetComponent<Text> ();
		GameObject btnLeft=GameObject.Find("btn_left");
		GameObject btnRight=GameObject.Find("btn_right");
		GameObject btnArena=GameObject.Find("btn_arena");
		if (LoadSave.loadLastOpenedArenaIndex ()>=0) {
			txt.text = Local.tr("choose_arena", "default");
		} else {
			txt.text = Local.tr("choose_arena_blocked", "default");
		}
		LeanTween.scale(lsb1Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb2Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb3Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb4Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb5Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		LeanTween.scale(lsb6Obj,new Vector3(0,0,0),0).setEase(LeanTweenType.easeInOutSine).setDelay(0);
		updateButtonsDataArena ();
		LeanTween.scale (lsb1Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (lsb2Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (lsb3Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (lsb4Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (lsb5Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (lsb6Obj, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0.1f);
		LeanTween.scale (btnLeft, new Vector3 (0, 0, 0), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0);
		LeanTween.scale (btnRight, new Vector3 (0, 0, 0), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0);
		// Any tween stored under arenaButtonBtn is cancelled so that it cannot override the shrink
		// that follows.
		int tweenTouch = Tweens.getTweenId("arenaButtonBtn");
		LeanTween.cancel(tweenTouch);
		LeanTween.scale (btnArena, new Vector3 (0, 0, 0), 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (0);
		GameObject.Find ("play_canvas_score").transform.localScale = new Vector3(0,0,0);
		GameObject.Find ("play_canvas_stars").transform.localScale = new Vector3(0,0,0);
		GameObject.Find ("play_canvas_star").transform.localScale = new Vector3(0,0,0);
	}

	public void unlockAllClick() {
		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol*SoundManager.vsButtonClick);
		// Opens the premium canvas through PremiumWindow's static reference.
		PremiumWindow.premCanvas.SetActive (true);
	}
}

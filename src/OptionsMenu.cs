/*
 * Drives the options screen: it labels the restore button and hides itself on start. On back, it
 * returns to the home canvas, first reloading the Menu scene if HomeMenu flagged a language
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {
	public GameObject homeCanvas;
	public AudioClip buttonClick;
	public AudioSource mainMenuAs;

	void Start () {
		mainMenuAs = GameObject.Find ("_MENU_MAIN").GetComponent<AudioSource> ();
		GameObject.Find ("RestoreButton").GetComponentInChildren<Text> ().text = Local.tr ("restore_purchases", "default");
		this.gameObject.SetActive (false);
	}
	
	void Update () {
	
	}

	public void backClick() {
		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		if (HomeMenu.langChanged) {
			Application.LoadLevel("Menu");
		}
		// The flag is reset afterwards so a later back click does not reload the scene again.
		HomeMenu.langChanged = false;
		MenuMainData.homeCanvas.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public void clearClick() {
		
	}

	public void restoreClick() {
		HomeMenu.iap.RestorePurchases();
		LeanTween.scale (GameObject.Find("RestoreButton"), new Vector3 (0, 0, 0), 0.1f).setEase (LeanTweenType.easeOutElastic ).setDelay (0);
	}
}

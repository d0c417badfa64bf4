/*
 * Sets up the premium purchase window. On Start it stores its own object in the static premCanvas
 * so other scripts can open it, fills the localized button and description texts, wires the back
 * and purchase buttons, then hides itself. Both buttons play a click and close the window, and
 * purchase first calls the non-consumable buy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PremiumWindow : MonoBehaviour {

	public static GameObject premCanvas;
	private GameObject btnBack;
	private GameObject btnOk;
	public AudioClip buttonClick;

	void Start () {
		premCanvas = this.gameObject;
		// common text items for ALL localisations
		btnBack = GameObject.Find ("premium_back");
		btnOk = GameObject.Find ("premium_ok");
		btnBack.GetComponentInChildren<Text>().text = Local.tr ("back");
		btnOk.GetComponentInChildren<Text>().text = Local.tr ("purchase");
		GameObject.Find ("premium_ads_desc").GetComponent<Text> ().text = Local.tr ("remove_ads_desc");
		GameObject.Find ("premium_skins_desc").GetComponent<Text>().text =  Local.tr ("unlock_all_balls_desc");
		GameObject.Find ("premium_levels_desc").GetComponent<Text> ().text = Local.tr ("unlock_all_levels_desc");
		btnBack.GetComponent<Button> ().onClick.AddListener (delegate {
			onBackClick ();
		});
		btnOk.GetComponent<Button> ().onClick.AddListener (delegate {
			onOkClick ();
		});
		premCanvas.SetActive (false);
	}

	void buttonSound(){
		GameObject mainMenu = GameObject.Find ("_MENU_MAIN");
		// Falls back to the camera rig's audio source when _MENU_MAIN is not found.
		if (mainMenu == null)
					mainMenu = GameObject.Find ("_MultipurposeCameraRig");
		mainMenu.GetComponent<AudioSource>().PlayOneShot(buttonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick) );
	}

	void onBackClick () {
		buttonSound();
		premCanvas.SetActive(false);
	}

	void onOkClick ()  {
		// purchase premium!!!
		buttonSound();
		HomeMenu.iap.BuyNonConsumable ();
		premCanvas.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Runs the pause menu's sound and music toggles. Each setting is stored as an "on"/"off" string
 * through LoadSave, and each button's label is taken from Local to show the current state. Start
 * matches both labels to the saved values and pauses the music source on the Pivot object if music
 * is off. Each click flips the saved value, updates the label and plays a click sound through
 * LevelMain's audio source.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

	public GameObject PauseSoundBtn;
	public GameObject PauseMusicBtn;
	public AudioClip buttonSound;

	// Use this for initialization
	void Start () {
		// Both buttons are found by name at Start, so any value assigned in the inspector is
		// replaced.
		PauseSoundBtn = GameObject.Find("PauseSoundBtn");
		PauseMusicBtn = GameObject.Find("PauseMusicBtn");
		PauseSoundBtn.GetComponent<Button>().onClick.AddListener(()=>{ soundClicked(); });
		PauseMusicBtn.GetComponent<Button>().onClick.AddListener(()=>{ musicClicked(); });
		string mSet = LoadSave.loadMusic ();
		string sfxSet = LoadSave.loadSound ();
		if (mSet == "on") {
			PauseMusicBtn.GetComponentInChildren<Text>().text = Local.tr ("music_plus", "default");
		} else {
			PauseMusicBtn.GetComponentInChildren<Text>().text = Local.tr ("music_minus", "default");
			GameObject.Find("Pivot").GetComponent<AudioSource>().Pause();
		}
		if (sfxSet == "on") {
			PauseSoundBtn.GetComponentInChildren<Text>().text = Local.tr ("sound_plus", "default");
		} else {
			PauseSoundBtn.GetComponentInChildren<Text>().text = Local.tr ("sound_minus", "default");
		}
	}

	public void soundClicked()
	{
		// The state is read back from storage on every click rather than cached here; any stored
		// value other than "on" counts as off and flips to "on".
		string isSound = LoadSave.loadSound ();
		if (isSound == "on") {
			LoadSave.saveSound ("off");
			PauseSoundBtn.GetComponentInChildren<Text>().text = Local.tr ("sound_minus", "default");
		} else {
			LoadSave.saveSound ("on");
			PauseSoundBtn.GetComponentInChildren<Text>().text = Local.tr ("sound_plus", "default");
		}
		LevelMain lvM=GameObject.Find("_MAIN").GetComponent<LevelMain>();
		lvM.audioSource.PlayOneShot (buttonSound, SoundManager.globSoundVol*SoundManager.vsButtonClick);
	}

	public void musicClicked()
	{
		string isMusic = LoadSave.loadMusic ();
		if (isMusic == "on") {
			LoadSave.saveMusic ("off");
			GameObject.Find("Pivot").GetComponent<AudioSource>().Pause();
			PauseMusicBtn.GetComponentInChildren<Text>().text = Local.tr ("music_minus", "default");
		} else {
			LoadSave.saveMusic ("on");
			// The volume is set from the global music level before Play resumes the source.
			GameObject.Find("Pivot").GetComponent<AudioSource>().volume = SoundManager.getMusicSoundVol(SoundManager.globMusicVol);
			GameObject.Find("Pivot").GetComponent<AudioSource>().Play();
			PauseMusicBtn.GetComponentInChildren<Text>().text = Local.tr ("music_plus", "default");
		}
		LevelMain lvM=GameObject.Find("_MAIN").GetComponent<LevelMain>();
		lvM.audioSource.PlayOneShot (buttonSound, SoundManager.globSoundVol*SoundManager.vsButtonClick);
	}

	// Update is called once per frame
	void Update () {
	
	}
}

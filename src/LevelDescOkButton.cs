/*
 * Wires the OK button so the level start help window closes and play resumes from its paused
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDescOkButton : MonoBehaviour {

	void Start () {
		Button btn = GameObject.Find("OkBtn").GetComponent<Button>();
		btn.onClick.AddListener(()=>{ onOkClick(); });
	}
	
	public void onOkClick()
	{
		GameObject menuLevelDesc = GameObject.Find ("LevelStartHelpWindow");
		menuLevelDesc.SetActive (false);
		GameObject pauseButton = GameObject.Find ("PauseButton");
		pauseButton.GetComponent<Button> ().enabled = true;
		LevelMain.alreadyPaused = false;
		// Resets the time scale to normal speed so gameplay runs again.
		Time.timeScale = 1.0f;
	}
	void Update () {

	}
}

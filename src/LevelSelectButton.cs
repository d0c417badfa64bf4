/*
 * Takes the level number from the object's name at start; on click it plays a sound, restores
 * normal time and loads a page-based campaign level or an arena level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

	public int levelNumber = 1;
	public AudioClip buttonClick;
	public AudioSource mainMenuAs;


	// Use this for initialization
	void Start () {
		// Removes "lsb" from the name, so lsb3 gives 3; int.Parse throws if other text remains.
		string nbString = gameObject.name.Replace ("lsb", string.Empty);
		levelNumber = int.Parse(nbString);

		mainMenuAs = GameObject.Find ("PlayCanvas").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClick(){

		mainMenuAs.PlayOneShot (buttonClick, SoundManager.globSoundVol * SoundManager.vsButtonClick);
		Time.timeScale = 1.0f;

		int levelTarget = levelNumber;

		if (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) {
			// Campaign numbers count from the page: with 10 levels per page, page 2 and button 3
			// load lev23.
			levelTarget = LoadSave.levelsPerPage * LoadSave.currentPage;
			levelTarget += levelNumber;
			GameObject.Find ("preloader").transform.localScale = new Vector3 (1f, 1f, 1f);
			Application.LoadLevel ("lev" + (levelTarget));
		} else {
			GameObject.Find ("preloader").transform.localScale = new Vector3 (1f, 1f, 1f);
			Application.LoadLevel ("lev_arena_" + (levelTarget));
		}
	}
}

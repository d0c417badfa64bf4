/*
 * Runs a tutorial as a stage machine in Update, freezing scaled time at each step and advancing
 * when a given enemy has fallen below y = 0. Stage 0 puts all four enemies to sleep. Each later
 * fall teleports the player, shows a localized help text and opens the next area. The second fall
 * also wakes the remaining enemies, ready to attack. The player's mass is raised to 1000000 on the
 * frame of each teleport and restored to 5 in the following stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialLevel : MonoBehaviour {
	GameObject enemyB1go;
	GameObject enemyB2go;
	GameObject enemyB3go;
	GameObject enemyDBgo;
	Enemy enemyB1;
	Enemy enemyB2;
	Enemy enemyB3;
	Enemy enemyDB;
	int tutorStage = 0;
	GameObject text1;
	GameObject text2;
	GameObject text3;
	GameObject arrow1a;
	GameObject arrow1b;
	GameObject arrow2a;
	GameObject plane2;
	GameObject plane3;
	GameObject player;
	bool initComplete = false;
	Rigidbody playerRigid;
	
	public GameObject levelHelpWindow;
	public UnityEngine.UI.Text levelHelpWindowText;
	public GameObject levelHelpWindowDescriptionObj;
	public GameObject LevelStartHelpWindow;
	
	void Start () {
		
	}

	void Update () {
		// Scene lookups happen on the first Update. Every named object must exist, or the
		// following GetComponent call throws.
		if(!initComplete){
		
			enemyB1go = GameObject.Find ("EnemyBlue1");
			enemyB1 = enemyB1go.GetComponent<Enemy>();
			
			enemyB2go = GameObject.Find ("EnemyBlue2");
			enemyB2 = enemyB2go.GetComponent<Enemy> ();
		
			enemyB3go = GameObject.Find ("EnemyBlue3");
			enemyB3 = enemyB3go.GetComponent<Enemy>();
		
			enemyDBgo = GameObject.Find ("EnemyDarkBlue");
			enemyDB = enemyDBgo.GetComponent<Enemy>();
			
			arrow1a = GameObject.Find ("arrow1a");
			plane2 = GameObject.Find ("plane2");
			plane3 = GameObject.Find ("plane3");
			player = GameObject.Find ("Player");
			
			levelHelpWindow = GameObject.Find ("LevelStartHelpWindowPanel");
			levelHelpWindowDescriptionObj = GameObject.Find ("LevelStartHelpWindowPanelDesc");
			levelHelpWindowText = levelHelpWindowDescriptionObj.GetComponent<UnityEngine.UI.Text>();
			LevelStartHelpWindow = GameObject.Find("LevelStartHelpWindow");
			
			initComplete = true;
		
		}
		switch(tutorStage){
		case 0:
			enemyB1.makeSleep(true);
			enemyB2.makeSleep(true);
			enemyB3.makeSleep(true);
			enemyDB.makeSleep(true);
			
			// Kinematic keeps the second enemy fixed until the first one has fallen.
			enemyB2.GetComponent<Rigidbody>().isKinematic = true;
			
			tutorStage = 1;
			LevelMain.alreadyPaused = true;
			// Update still runs at timeScale 0, so the stage checks continue while physics is
			// frozen.
			Time.timeScale = 0;
		break; 
		case 1:
			if(enemyB1.gameObject.transform.position.y<0){
				//move player to position for 2nd textbox
				Rigidbody rigid = player.GetComponent<Rigidbody>();
				rigid.velocity = new Vector3(0,0,0);
				rigid.MovePosition(new Vector3(-7.6f, 2.7f, -17.7f));
				rigid.velocity = Vector3.zero;
				rigid.angularVelocity = Vector3.zero;
				// This heavy mass lasts one frame: Update keeps running at timeScale 0, so stage 2
				// restores 5 on the next frame.
				rigid.mass = 1000000;
				
				LevelStartHelpWindow.SetActive(true);
				levelHelpWindowText.text = Local.tr("tutor_help_2", "default");
				
				arrow1a.SetActive(false);
				plane2.SetActive(false);
				enemyB2.GetComponent<Rigidbody>().isKinematic = false;
				
				tutorStage = 2;
				LevelMain.alreadyPaused = true;
				Time.timeScale = 0;
			}
		break;
		case 2:
			playerRigid = player.GetComponent<Rigidbody>();
			playerRigid.mass = 5;
			tutorStage=3;
			break;
		case 3:
			if(enemyB2.gameObject.transform.position.y<0){
				playerRigid = player.GetComponent<Rigidbody>();
				playerRigid.velocity = Vector3.zero;
				playerRigid.MovePosition(new Vector3(0.4f, 2.7f, -15.1f));
				playerRigid.velocity = Vector3.zero;
				playerRigid.angularVelocity = Vector3.zero;
				playerRigid.mass = 1000000;
				
				LevelStartHelpWindow.SetActive(true);
				levelHelpWindowText.text = Local.tr("tutor_help_3", "default");
				plane3.SetActive(false);
				enemyB3.makeSleep(false);
				enemyDB.makeSleep(false);
				
				// Set after makeSleep(false), which would otherwise overwrite it. A counter one
				// below the limit starts the warning stage at once, and the attack follows after
				// more than a second of game time.
				enemyB3.lastActionCounter = enemyB3.actionCounterLimit-1;
				enemyDB.lastActionCounter = enemyDB.actionCounterLimit-1;
				
				tutorStage = 4;
				LevelMain.alreadyPaused = true;
				Time.timeScale = 0;
			}
		break;
		case 4:
			playerRigid = player.GetComponent<Rigidbody>();
			playerRigid.mass  = 5;
			tutorStage =5;
			break;
		// Final stage: nothing more to do.
		case 5:
			break;
		}
	}
}

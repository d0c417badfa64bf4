/*
 * Drives the player ball every frame: it finds scene objects and the level and inventory
 * components the first time they are needed, applies the skin and starts the level music once,
 * damps spin, and turns a tap that is not over UI into a flat impulse toward the raycast hit
 * point. Pinch and scroll wheel change a shared camera distance setting clamped to 0.5–1.5, which
 * is saved only on the next accepted tap. Shield, mass and power bonuses are second counters on
 * LevelMain; Update counts them down, switches each bonus on while its counter is positive, and
 * switches it off with a sound when it runs out. Collisions handle holes (with one respawn for one
 * skin ability), item pickups and hit sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public class ClickToMove : MonoBehaviour {
	
	/// <summary>
	/// World point of the last accepted tap; impulseToPosition aims from the rigidbody toward it.
	/// </summary>
	Vector3 position;
	bool isGoingToTarget = false;
	
	string goingToTargetType;
	Transform goingToTarget;
	string currentAnimationState;
	GameObject clickArea;
		
	private UnityEngine.NavMeshAgent agent;
	/// <summary>
	/// Static handle set in Start to the most recently started instance; sounds are played through
	/// it even from inside instance methods.
	/// </summary>
	public static ClickToMove ctm;

	public Material canMoveMaterial;
	public Material cannotMoveMaterial;
	public float speed = 1f;

	private Rigidbody thisRigidBody;
	private static GameObject levelRef;
	private static LevelMain levelMain;

	public bool isShield = false;
	private bool isMass = false;
	private bool isPower = false;

	/// <summary>
	/// Speed limit above which taps are ignored and the turn_wait marker is shown; the power bonus
	/// multiplies it by powerBonusMinSpeed, and the skin's speed bonus is added on top.
	/// </summary>
	private float minMakeTurnSpeed = 1.5f; // speed of ball in wich you can make turn, else - there is wait animation when go to the corner

	private bool needToChangeMaterial = true;
	/// <summary>
	/// Set to 0 while the ball is over the speed limit and 1 while under it; needToChangeMaterial
	/// marks a switch so turn_wait is only rescaled on transitions.
	/// </summary>
	private int materialType = 1; // 0 - pickup; 1 - simple position

	// sound & music block
	public AudioClip ballToBallSound;
	public AudioClip tapSound;
    public AudioClip hitThudSound;
    public AudioClip itemPickUpSound;
    public AudioClip ballToWallSound;
    public AudioClip ballToIceCrackSound;
    public AudioClip windFallSound;
	public AudioClip bonusStartSound;
	public AudioClip bonusEndSound;
	public AudioClip redBallSound;
	public AudioClip resurrectBallSound;
	public AudioClip music1;
	public AudioClip music2;
	public AudioClip music3;
	public AudioSource audioSource;
	// sound & music block

	public GameObject PickUpStarEffect;
	private ParticleSystem PickUpStarEffectParticleSystem;

	private bool isInit = false;
	private static InventoryManager invManager;

	// allProbs
	private GameObject massEffectObj;
	private GameObject shield1EffectObj;
	private GameObject shield2EffectObj;
	private GameObject powerEffectObj;
	/// <summary>
	/// Stays at the origin until the first Update copies the ball's position here; this is where
	/// the one-time respawn puts the ball back.
	/// </summary>
	private Vector3 startPositionRemembered = new Vector3(0, 0, 0);
	// allProbs

	private float maxHitPower;
	private bool isSkinApplied = false;
	private GameObject turnWait;
	private GameObject cameraPivot;
	private bool isToSaveCameraZoom = false;
	private int resurrectCount = 0;

	private GameObject tapPosition;
	private TapPosition tapPos;
	public LayerMask clickLayerMask; 
	public GameObject[] shields;

	/// <summary>
	/// Static, so it is shared by every instance of this class.
	/// </summary>
	private static Dictionary <string, int> pr;

    private float powerBonusMinSpeed = 4f;

	// Use this for initialization
	void Start () {
		// Sets position to the ball itself, so direction math has a defined target before the
		// first tap.
		position = gameObject.transform.position;
		ctm = this;
		// Only objects tagged Shield that are active when Start runs are collected;
		// activateCollisionsWithShield works on this array.
		shields = GameObject.FindGameObjectsWithTag("Shield");
		if (thisRigidBody == null) {
			thisRigidBody = GetComponent<Rigidbody> ();
		}
		// A zero threshold keeps the rigidbody from ever sleeping, so the small per-frame damping
		// torque and velocity snapping keep applying.
		thisRigidBody.sleepThreshold = 0;

		// Each bonus effect is created once and parked at y = -1000 while inactive; Update moves
		// it onto the ball every frame its bonus is running.
		massEffectObj = Instantiate(Resources.Load("PlayerMass")) as GameObject;
		shield1EffectObj = Instantiate(Resources.Load("PlayerShieldWay1")) as GameObject; 
		shield2EffectObj = Instantiate(Resources.Load("PlayerShieldWay2")) as GameObject; 
		powerEffectObj = Instantiate(Resources.Load("PowerEffect")) as GameObject; 

		massEffectObj.transform.position = new Vector3(0, -1000, 0);
		shield1EffectObj.transform.position = new Vector3(0, -1000, 0);
		shield2EffectObj.transform.position = new Vector3(0, -1000, 0);
		powerEffectObj.transform.position = new Vector3(0, -1000, 0);

		resurrectCount = 0;
	}

	void Awake() {
        // Awake runs before Start, so audioSource is ready before any collision or tap plays a
        // sound.
        audioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		
		if (turnWait == null) {
			turnWait = GameObject.Find("turn_wait");
		}

		// A zero vector means "not yet captured"; if the ball actually starts at the world origin,
		// this check passes and copies the position again on every frame.
		if (startPositionRemembered.magnitude == 0) {
			startPositionRemembered = gameObject.transform.position;
		}

		if (!isSkinApplied) {
			// Done once, in the first Update, using the static skin index to pick a material from
			// this object's SkinData.
			gameObject.GetComponent<Renderer>().sharedMaterial = gameObject.GetComponent<SkinData>().skins[LevelMain.skinIndex];
			isSkinApplied = true;
		}

		if (!levelRef) {
			levelRef = GameObject.Find("_MAIN");
		}

		if (!levelMain) {
			levelMain = levelRef.GetComponent<LevelMain>();
		}

		if (!invManager) {
			invManager = levelRef.GetComponent<InventoryManager>();
		}

		// First-frame setup: clears all bonus counters, hides their inventory buttons, picks the
		// music and shows the level or arena title.
		if (!isInit) {
			
			activateMass(false);
			levelMain.playerMassCounter = 0;
			invManager.itemBtn2.gameObject.SetActive(false);

			activatePower(false);
			levelMain.playerPowerCounter = 0;
			invManager.itemBtn3.gameObject.SetActive(false);

			activateShield(false);
			levelMain.playerShieldCounter = 0;
			invManager.itemBtn1.gameObject.SetActive(false);

			// Camera and music block
			cameraPivot = GameObject.Find("Pivot");
			
			int levelNumber = 0;
			if (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) {
				levelNumber = LevelMain.getCurrentLevelNumber();
			} else {
				levelNumber = LevelMain.getCurrentArenaNumber();
			}
			// Shifts the zero-based index so music rotates 1, 2, 3. For example index 0 gives 1 %
			// 3 = 1, so music1; index 2 gives 3 % 3 = 0, so music3.
			levelNumber++;
			switch (levelNumber % 3) {
				case 1:
					cameraPivot.GetComponent<AudioSource>().clip = music1;
					break;
				case 2:
					cameraPivot.GetComponent<AudioSource>().clip = music2;
					break;
				case 0:
					cameraPivot.GetComponent<AudioSource>().clip = music3;
					break;
			}

			cameraPivot.GetComponent<AudioSource>().volume = SoundManager.getMusicSoundVol (SoundManager.globMusicVol);
		    cameraPivot.GetComponent<AudioSource>().Play();
		    // Camera and music block

			if (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) {
				LevelMain.showScorePickInfo(0, gameObject.transform.position, false, 0, Local.tr("level", "default") + " " + (LevelMain.getCurrentLevelNumber() + 1), 0.5f);	
			} else {
				LevelMain.showScorePickInfo(0, gameObject.transform.position, false, 0, Local.tr("arena", "default") + " " + (LevelMain.getCurrentArenaNumber() + 1), 0.5f);	
			}

			isInit = true;
		}

		if (clickArea == null) {
			clickArea = GameObject.Find("clickArea");
		}
		if (thisRigidBody == null) {
			thisRigidBody = GetComponent<Rigidbody> ();
		}

		// Spin damping strength: 40 with no bonus, and 120 when power, mass or both are active.
		// The torque opposes angular velocity and is scaled by frame time, so damping does not
		// depend on frame rate.
		float spinDamping = 40;
		if (isPower && !isMass) {
			spinDamping *= 3;
		} else if (!isPower && isMass) {
			spinDamping *= 3;
		} else if (isPower && isMass) {
			spinDamping *= 3;
		}

		thisRigidBody.inertiaTensorRotation = new Quaternion(0.01f, 0.01f, 0.01f, 1);
		thisRigidBody.AddTorque(-thisRigidBody.angularVelocity * spinDamping * dt);

		// Snaps very slow drift to a full stop, so the ball settles instead of creeping.
		if (thisRigidBody.velocity.magnitude < 0.01f) {
			thisRigidBody.velocity = new Vector3(0, 0, 0);
		}

		// Scale to camera, if number of touches = 2
		if (Input.touchCount == 2)
	    {
	        Touch touchZero = Input.GetTouch(0);
	        Touch touchOne = Input.GetTouch(1);

	        // Previous finger positions are recovered from this frame's deltas to compare the
	        // pinch distance before and after.
	        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
	        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

	        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
	        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

	        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
	            // A positive value means the fingers moved closer. For example, a 50 px closing
	            // pinch gives 0.5, which lowers the setting by 0.5 before clamping to the 0.5–1.5
	            // range.
	            float scaleValue = deltaMagnitudeDiff / 100;
	            LevelMain.cameraDistanceSetting -= scaleValue;
	            if (LevelMain.cameraDistanceSetting > 1.5f)
	                LevelMain.cameraDistanceSetting = 1.5f;
	            if (LevelMain.cameraDistanceSetting < 0.5f)
	                LevelMain.cameraDistanceSetting = 0.5f;

	            // The zoom is only saved later, on the next tap that is not over UI, so a pinch
	            // does not write to storage every frame.
	            isToSaveCameraZoom = true;

	            GameObject.Find("_MAIN").GetComponent<LevelMain>().setCameraZPosition(LevelMain.cameraDistanceSetting);
	    }
	    else { // if number of touches is not 2

	        // Two-finger input never reaches this branch, so a pinch cannot also fire a shot.
	        if (Input.GetMouseButtonDown(0) && !IsPointerOverUIObject()) {
	        	if (isToSaveCameraZoom) {
	                LoadSave.saveCameraZoom(LevelMain.cameraDistanceSetting);
	                isToSaveCameraZoom = false;
	            }
	            
	            locatePosition("default");
	        }

	    } // if (Input.touchCount == 2)

	    // Scale if scroll down
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
        	// Each scroll notch changes the setting by 0.1 within the same 0.5–1.5 range used by
        	// pinch.
        	LevelMain.cameraDistanceSetting -= 0.1f;
            if (LevelMain.cameraDistanceSetting > 1.5f)
                LevelMain.cameraDistanceSetting = 1.5f;
            if (LevelMain.cameraDistanceSetting < 0.5f)
                LevelMain.cameraDistanceSetting = 0.5f;

            GameObject.Find("_MAIN").GetComponent<LevelMain>().setCameraZPosition(LevelMain.cameraDistanceSetting);

            isToSaveCameraZoom = true;
        }

        // Scale if scroll up
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
        	LevelMain.cameraDistanceSetting += 0.1f;
            if (LevelMain.cameraDistanceSetting > 1.5f)
                LevelMain.cameraDistanceSetting = 1.5f;
            if (LevelMain.cameraDistanceSetting < 0.5f)
                LevelMain.cameraDistanceSetting = 0.5f;

	        GameObject.Find("_MAIN").GetComponent<LevelMain>().setCameraZPosition(LevelMain.cameraDistanceSetting);

	        isToSaveCameraZoom = true;
        }

        // If isShield = true and - shield counter > 0, else - shield counter = 0
        if (levelMain.playerShieldCounter > 0) {
        	if (!isShield) {
	        	activateShield(true);
	        }
        	// Counters are in seconds: subtracting 1 × dt means a counter of 10 lasts about ten
        	// seconds.
        	levelMain.playerShieldCounter -= 1 * dt;
        	shield1EffectObj.transform.position = gameObject.transform.position;
        	shield2EffectObj.transform.position = gameObject.transform.position;
        } else {
        	if (isShield) {
	        	activateShield(false);
	        	levelMain.playerShieldCounter = 0;
	        	invManager.itemBtn1.gameObject.SetActive(false);
	        	ctm.audioSource.PlayOneShot(ctm.bonusEndSound, (SoundManager.globSoundVol * SoundManager.bonusSound));
	        }
        }

        // If isMass = true and - mass counter > 0, else - mass counter = 0
        if (levelMain.playerMassCounter > 0) {
        	if (!isMass) {
	        	activateMass(true);
	        }
        	levelMain.playerMassCounter -= 1 * dt;
        	massEffectObj.transform.position = gameObject.transform.position;
        } else {
        	if (isMass) {
        		activateMass(false);
        		levelMain.playerMassCounter = 0;
        		invManager.itemBtn2.gameObject.SetActive(false);
        		ctm.audioSource.PlayOneShot(ctm.bonusEndSound, (SoundManager.globSoundVol * SoundManager.bonusSound));
	        }
        }

        // If isPower = true and - power counter > 0, else - power counter = 0
        if (levelMain.playerPowerCounter > 0) {
        	if (!isPower) {
	        	activatePower(true);
	        }
        	levelMain.playerPowerCounter -= 1 * dt;
        	powerEffectObj.transform.position = gameObject.transform.position;
        } else {
        	if (isPower) {
        		activatePower(false);
        		levelMain.playerPowerCounter = 0;
        		invManager.itemBtn3.gameObject.SetActive(false);
        		ctm.audioSource.PlayOneShot(ctm.bonusEndSound, (SoundManager.globSoundVol * SoundManager.bonusSound));
	        }
        }

        Vector3 vel = thisRigidBody.velocity;
        // Vertical speed counts only a tenth here, so falling or bouncing barely affects the
        // marker. For example, velocity (2, 5, 1) gives 2 + 0.5 + 1 = 3.5, which is above the
        // default limit of 1.5 plus the skin bonus.
        float speedAbs = Mathf.Abs(vel.x) + Mathf.Abs(vel.y / 10.0f) + Mathf.Abs(vel.z);

        // Column 1 of skinStarsData selects the speed-bonus column for the current skin.
        int currentBallIndex = GameData.skinStarsData[LevelMain.skinIndex, 1];
        float speedStartBonus = GameData.skinStarsSpeedstartBonusData[0, currentBallIndex];

        float tempMinMakeTurnSpeed = minMakeTurnSpeed;
        if (isPower) {
        	tempMinMakeTurnSpeed *= powerBonusMinSpeed;
        }
        if (speedAbs > (tempMinMakeTurnSpeed + speedStartBonus)) {
        	if (materialType == 1) {
				needToChangeMaterial = true;
			}
        	materialType = 0;
        } else {
        	if (materialType == 0) {
        		needToChangeMaterial = true;
        	}
        	materialType = 1;
        }

        // The marker is shown at scale 0.7 while the ball is too fast to retarget, and hidden at
        // scale 0 otherwise.
        if (needToChangeMaterial) {
	        if (materialType == 0) {
	            turnWait.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
	        }
	        if (materialType == 1) {
	            turnWait.transform.localScale = new Vector3(0f, 0f, 0f);
	        }

	        needToChangeMaterial = false;
	    }
	    
	} // void Update()

	void OnCollisionEnter(Collision hit) {

	    // Falling into a hole ends every bonus at once. The counters are set negative, so Update
	    // does not switch the bonuses back on, and because the flags are already cleared here,
	    // Update plays no second end sound.
	    Hole hole = hit.gameObject.GetComponent<Hole>();
		if (hole != null) {
			levelMain.playerShieldCounter = -1; // no matter -1 or 0
    		levelMain.playerMassCounter = -1;
    		levelMain.playerPowerCounter = -1;

			activateShield(false);
			activateMass(false);
			activatePower(false);

			ctm.audioSource.PlayOneShot(ctm.bonusEndSound, (SoundManager.globSoundVol * SoundManager.bonusSound));

			int skinAbility = GameData.getSkinAbility(LevelMain.skinIndex);
        
	        if (skinAbility == 7) {
	            // Skins with ability 7 get exactly one respawn. The first hole moves the ball to
	            // its remembered start and stops it; any later hole deactivates the ball, as
	            // happens for all other skins.
	            if (resurrectCount > 0) {
	                gameObject.SetActive(false);
	            } else {
	                gameObject.transform.position = startPositionRemembered;
	                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
	                gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
	                resurrectCount += 1;

	                ctm.audioSource.PlayOneShot(ctm.resurrectBallSound, (SoundManager.globSoundVol * SoundManager.vsItemPickUpSound));
	            }
	        } else {
	        	gameObject.SetActive(false);
	    	}
		} // hole

	    string oTag = hit.gameObject.tag;
	    switch (oTag) {
	        case "Item":
	        	// Once the level completion stage reaches 3, pickups are ignored, and the return
	        	// skips the rest of the collision handling.
	        	if (LevelMain.levelCompleteStage >= 3) return;
	            ItemObject io = hit.gameObject.GetComponent<ItemObject>();

	            if (LevelMain.gameMode == LevelMain.GAME_MODE_ADV) {
	            	// In game mode 1 the item disappears for good; in mode 2 it is lifted 100
	            	// units and its back counter is reset, so it can be placed back later.
	            	hit.gameObject.SetActive(false);
	            }
	            Items.executePickUp(io, hit.transform.position);

				// Pick Up Star Effect (Not a real Star it is a Snyc Sphere,uses the same Material as the gems for the stars)
				if (!PickUpStarEffect) {
	            	PickUpStarEffect = GameObject.Find("PickUpStarEffect");
	            }
	            if (!PickUpStarEffectParticleSystem) {
	            	PickUpStarEffectParticleSystem = PickUpStarEffect.GetComponent<ParticleSystem>();
	            }
				PickUpStarEffectParticleSystem.Stop();
				PickUpStarEffect.transform.position = hit.gameObject.transform.position;
				PickUpStarEffectParticleSystem.Play();

	            if (LevelMain.gameMode == LevelMain.GAME_MODE_ARENA) {
	        		hit.gameObject.transform.position = new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y + 100, hit.gameObject.transform.position.z);
        			io.backCounterCurrent = io.backCounterMax;
        			io.placedBack = false;
	            }

	            // Item data index 0 plays the ordinary pickup sound; any other index plays the
	            // bonus start sound.
	            if (io.itemDataIndex == 0) {
	            	ctm.audioSource.PlayOneShot(ctm.itemPickUpSound, (SoundManager.globSoundVol * SoundManager.vsItemPickUpSound));
	            } else {
	            	ctm.audioSource.PlayOneShot(ctm.bonusStartSound, (SoundManager.globSoundVol * SoundManager.bonusSound));
	            }
	            break;

	        case "Enemy":
	            ctm.audioSource.PlayOneShot(ctm.ballToBallSound, (SoundManager.globSoundVol * SoundManager.vsBallToBallSound));
	            break;

	        default:
	        	// Unknown surfaces only thud when the relative impact speed is above 2, which
	        	// keeps gentle rolling contacts silent.
	        	if (ctm.audioSource.isActiveAndEnabled) {
		        	if (hit.relativeVelocity.magnitude > 2) {
		            	ctm.audioSource.PlayOneShot(ctm.hitThudSound, (SoundManager.globSoundVol * SoundManager.vsHitThudSound));
		            }
		        }
	            break;
		        
	    } //switch hit.gameObject.tag

	} // void OnCollisionEnter(Collision hit) {

	/// <summary>
	/// Raycasts the current pointer position against every EventSystem raycaster; any hit at all
	/// counts as "over UI", so taps on buttons do not shoot the ball.
	/// </summary>
	public static bool IsPointerOverUIObject() {
	    PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
	    eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	    List<RaycastResult> results = new List<RaycastResult>();
	    EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
	    return results.Count > 0;
	}

	// types: default, ...
	void locatePosition(string type = "default") {
		RaycastHit hit;
		Ray altRay = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);

			// Shot strength comes from how far the tap is from the screen centre, not from the
			// distance in the world.
			float touchOriginX = Screen.width / 2f;
			float touchOriginY = Screen.height / 2f;

			float mousePosX = Input.mousePosition.x;
			float mousePosY = Input.mousePosition.y;

			// This is half the screen diagonal. For example, on an 800×600 screen it is 500; a tap
			// 125 px from the centre gives 125 / 500 × 2 = 0.5, and any tap at least 250 px away
			// gives full strength.
			maxHitPower = Mathf.Sqrt(Mathf.Pow(0 - touchOriginX, 2.0f) + Mathf.Pow(Screen.height - touchOriginY, 2.0f));
			float currentHitPower = Mathf.Sqrt(Mathf.Pow(mousePosX - touchOriginX, 2.0f) + Mathf.Pow(mousePosY - touchOriginY, 2.0f));

			float currentHitPowerPercentage = currentHitPower / maxHitPower * 2;
            if (currentHitPowerPercentage > 1) {
                currentHitPowerPercentage = 1.0f;
            }

            // Moves the strength 1% of the way toward 1, so a tap at the exact centre still gives
            // 0.01. For example, 0.5 becomes 0.505.
            float diff = (1 - currentHitPowerPercentage) / 100;
            currentHitPowerPercentage += diff;

            if (currentHitPowerPercentage > 1) {
                currentHitPowerPercentage = 1;
            }

			if (tapPosition == null) {
                tapPosition = GameObject.Find("tapposition");
            }
            if (tapPos == null) {
                tapPos = tapPosition.GetComponent<TapPosition>();
            }
            
			// Only colliders on clickLayerMask within 1000 units count; the hit's tag must then
			// pass isCorrectClickTarget.
			if (Physics.Raycast(altRay, out hit, 1000, clickLayerMask))
	        {
	            goingToTargetType = hit.transform.tag;
	            if (!isCorrectClickTarget()) {
	                return;
	            }
	            
	            thisRigidBody = GetComponent<Rigidbody>();
        		Vector3 rigidBodyVelocity = thisRigidBody.velocity;
				// Unlike Update, vertical speed counts fully here, so a bouncing ball can reject
				// taps even when the marker is hidden.
				float ballSpeed = Mathf.Abs(rigidBodyVelocity.x) + Mathf.Abs(rigidBodyVelocity.y) + Mathf.Abs(rigidBodyVelocity.z);

		        int currentBallIndex = GameData.skinStarsData[LevelMain.skinIndex, 1];
		        float speedStartBonus = GameData.skinStarsSpeedstartBonusData[0, currentBallIndex];

		        float tempMinMakeTurnSpeed = minMakeTurnSpeed;
		        if (isPower) {
		        	tempMinMakeTurnSpeed *= powerBonusMinSpeed;
		        }
		        // Taps are ignored while the ball is over its speed limit; there is no queuing, so
		        // the player must tap again later.
		        if (ballSpeed > (tempMinMakeTurnSpeed + speedStartBonus)) {
		        	return;
		        }

				if (LevelMain.levelCompleteStage >= 3) return;

	            // The tap marker is placed slightly below and behind the hit point before being
	            // shown.
	            tapPosition.transform.position = new Vector3(hit.point.x, hit.point.y - 0.4f, hit.point.z + 0.25f);
	            tapPos.show();

	            position = new Vector3(hit.point.x, hit.point.y, hit.point.z);

	            impulseToPosition(currentHitPowerPercentage);
	        }
	} // void locatePosition()

	void impulseToPosition(float currentHitPowerPercentage) {
	    float hitPower = 55;
	    
	    // Column 2 of skinStarsData selects the skin's power bonus, which is added to a base
	    // impulse of 55.
	    int currentBallIndex = GameData.skinStarsData[LevelMain.skinIndex, 2];
	    float powerBonus = GameData.skinStarsPowerBonusData[0, currentBallIndex];
	    
	    hitPower += powerBonus;
	    
	    ctm.audioSource.PlayOneShot(ctm.tapSound, (SoundManager.globSoundVol * SoundManager.vsTapSound));
	    
	    Vector3 direction = position - gameObject.GetComponent<Rigidbody>().position;
	    direction.Normalize();
	    direction *= currentHitPowerPercentage * hitPower;
	    // Bonus multipliers: power alone gives 1.3, mass alone 3, and both 4. For example, full
	    // strength with mass only and no skin bonus gives 55 × 3 = 165.
	    if (isPower && !isMass) {
            direction *= 1.3f;
        } else if (!isPower && isMass) {
            direction *= 3;
        } else if (isPower && isMass) {
            direction *= 4;
        }

	    float tempCameraDistanceValue = LevelMain.cameraDistanceSetting;
        
        float cameraDistanceDiffMult = 1;
        if (tempCameraDistanceValue > 1.0f) {
            // Reflects the camera setting around 1 and then pulls it a fifth of the way back. For
            // example, setting 1.5 gives 0.5, then 1 − 0.5 / 2.5 = 0.8; setting 0.5 gives 1.5,
            // then 1.2; setting 1 leaves the impulse unchanged.
            cameraDistanceDiffMult = tempCameraDistanceValue + ((1 - tempCameraDistanceValue) * 2);
        }

        if (tempCameraDistanceValue < 1.0f) {
            cameraDistanceDiffMult = tempCameraDistanceValue - ((tempCameraDistanceValue - 1) * 2);
        }

        if (cameraDistanceDiffMult > 1) {
            cameraDistanceDiffMult = 1.0f + ((cameraDistanceDiffMult - 1) / 2.5f);
        }
        if (cameraDistanceDiffMult < 1) {
            cameraDistanceDiffMult = 1.0f - (Mathf.Abs(cameraDistanceDiffMult - 1) / 2.5f);
        }
        
        direction *= cameraDistanceDiffMult;
        
	    // The vertical part is dropped after scaling, so an uphill or downhill target gives a
	    // shorter flat push, not a hop.
	    direction.y = 0;

	    Rigidbody rigidBody = gameObject.GetComponent<Rigidbody>();
	    // With power, the current velocity is cleared first, so the shot goes exactly toward the
	    // target instead of adding to the existing motion.
	    if (isPower) {
        	rigidBody.velocity = new Vector3(0f, 0f, 0f);
        }
	    rigidBody.AddForce(direction, ForceMode.Impulse);
	}

	bool isCorrectClickTarget() {
	    // Tags that accept a tap; a raycast hit on anything else makes locatePosition return
	    // without moving the ball.
	    if (goingToTargetType == "Item" || goingToTargetType == "Enemy" || goingToTargetType == "Box" || goingToTargetType == "Ground" || goingToTargetType == "Shield" || goingToTargetType == "ClickArea") {
	        return true;
	    }
	    return false;
	}

	// allFunctions
	private void activateShield(bool activate) {
		isShield = activate;
		if (!activate) {
			shield1EffectObj.transform.position = new Vector3(0, -1000, 0);
			shield2EffectObj.transform.position = new Vector3(0, -1000, 0);
		}
	}

	/// <summary>
	/// Mass is rebuilt from the skin default plus the skin mass bonus (chosen by column 0 of
	/// skinStarsData) every time, adding 10 while the bonus is active, so repeated calls do not
	/// stack.
	/// </summary>
	private void activateMass(bool activate) {
		isMass = activate;
		int currentBallIndex = GameData.skinStarsData[LevelMain.skinIndex, 0];
		float massBonus = GameData.skinStarsMassBonusData[0, currentBallIndex];
		if (activate) {
    		thisRigidBody.mass = GameData.skinDefaultMass + massBonus + 10;
    	} else {
    		thisRigidBody.mass = GameData.skinDefaultMass + massBonus;
    		massEffectObj.transform.position = new Vector3(0, -1000, 0);
    	}
	}

	private void activatePower(bool activate) {
		isPower = activate;
		if (!activate) {
    		powerEffectObj.transform.position = new Vector3(0, -1000, 0);
    	}
	}

	// if we have shields (inside balls, or skins as abilities) - we must ignore all ralations with shields
	private void activateCollisionsWithShield(bool activate) {
		// Passing false makes the physics engine ignore contacts between this ball and every
		// shield collected in Start; passing true turns those contacts back on.
		foreach (GameObject currentShield in shields) {
			Collider thisCollider = gameObject.GetComponent<Collider>();
			Collider shieldCollider = currentShield.GetComponent<Collider>();
			if (!activate) {
				Physics.IgnoreCollision(thisCollider, shieldCollider);
			} else {
				Physics.IgnoreCollision(thisCollider, shieldCollider, false);
			}
		}
	}

	void lookAtTarget() {
	    if (!isCorrectClickTarget()) {
	        return;
	    }
	    // Builds a rotation facing the last tap point with its x and z parts zeroed; the result is
	    // not assigned to anything.
	    Quaternion rotation = Quaternion.LookRotation( //Enter each component separately
	        position - transform.position);
	    rotation.x = 0;
	    rotation.z = 0;
	}
	// allFunctions
}

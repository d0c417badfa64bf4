/*
 * Drives one AI ball that shoves itself at the player, and handles its scoring, pickups and
 * respawn. In Update, lastActionCounter grows each frame. A second before it passes
 * actionCounterLimit, a warning check may show the shield effect. Past the limit, a hit attempt
 * tests line of sight with seven parallel rays from CheckIsRaycastHitPlayer, then applies an
 * impulse. The integer ability picks variants: 2 aims beside the player, 3 may queue a second hit,
 * 4 dodges a fast approaching player, and 7 skips the warning. OnCollisionEnter handles holes,
 * enemies, ground and items.
 */
using UnityEngine;

public class Enemy : MonoBehaviour{
	public float impulsePower = 1f;
	public float lastActionCounter = 0;
	/// <summary>
	/// Seconds between attempts. Start adds a random part, so the live value differs from the
	/// inspector value, which is kept in actionCounterLimitBase.
	/// </summary>
	public float actionCounterLimit = 10;
	public float actionCounterLimitRandomizer = 10;
	float actionCounterLimitBase;
	/// <summary>
	/// Half-width of the random x/z jitter on the aim point: 0.5 means up to 0.5 units either way.
	/// </summary>
	public float accuracy = 0.5f;
	GameObject player;
	ClickToMove playerCtm;
	public int ability;
	public GameObject[] shields;
	Rigidbody thisRigidBody;
	/// <summary>
	/// Set by makeSleep. While true, the enemy neither warns nor attacks, though physics still
	/// moves it.
	/// </summary>
	bool isSleeping = false;
	GameObject dropEffect;
	GameObject shieldEffect;
	/// <summary>
	/// Update copies this onto the shield effect every frame: 0 hides it and 0.22 shows the pre-hit
	/// warning.
	/// </summary>
	float shieldEffectTargetScale;
	/// <summary>
	/// Maximum distance and height gap for a hit. In arena mode, the first hit attempt raises both
	/// to 100 for the rest of this enemy's life.
	/// </summary>
	float distanceLimit = 10;
	float distanceLimitY = 1.1f;
	public int score = 250;
	Vector3 arenaStartPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// Starts above evasionIntervalLimit, so an ability-4 enemy can dodge straight away.
	/// </summary>
	float lastEvasionInterval = 1.1f;
	float evasionIntervalLimit = 1f;
	int b4TurnWarningStage = 0;//0-normal, 1-warning, 2-warned
	int willMakeSecondHitStage=0;//0 - normal make hit, 1 - waiting to make second hit, 2 - make second hit now
	/// <summary>
	/// Seconds spent in stage 1. The second hit is forced once this exceeds
	/// willMakeSecondHitCounterLimit.
	/// </summary>
	float willMakeSecondHitCounter = 0;
	float willMakeSecondHitCounterLimit = 1;
	GameObject PickUpStarEffect;
	ParticleSystem PickUpStarEffectParticleSystem;
	/// <summary>
	/// Filled lazily by getRespawnPosition; null means the points have not been fetched yet.
	/// </summary>
	GameObject[] respawnPoints;

	void Start(){
		player = GameObject.Find("Player");
		thisRigidBody = gameObject.GetComponent<Rigidbody>();
		playerCtm = player.GetComponent<ClickToMove>();
		// A threshold of 0 keeps the body from sleeping, so small forces such as the anti-rotation
		// torque keep acting.
		thisRigidBody.sleepThreshold = 0;

		if(LevelMain.gameMode==LevelMain.GAME_MODE_ARENA){
			arenaStartPosition.x = gameObject.transform.position.x;
			arenaStartPosition.y = gameObject.transform.position.y;
			arenaStartPosition.z = gameObject.transform.position.z;	
		}

		// The base keeps the inspector value. The live limit becomes base plus a random value from
		// base to base+randomizer, so 10 and 10 give 20 to 30. The first counter is random up to a
		// third of that, so enemies start out of step.
		actionCounterLimitBase = actionCounterLimit;
		actionCounterLimit = actionCounterLimitBase+Random.Range(actionCounterLimit, actionCounterLimitBase+actionCounterLimitRandomizer);
		lastActionCounter = Random.Range(lastActionCounter, actionCounterLimit/3);

		// Enemies pass through every Shield-tagged collider found at start; shields created later
		// are not included.
		shields = GameObject.FindGameObjectsWithTag ("Shield");
		activateCollisionsWithShield (false);

		shieldEffect = (GameObject)Instantiate (Resources.Load<GameObject>("shield"));
		shieldEffect.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		shieldEffect.transform.localScale = new Vector3 (0, 0, 0);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the effect sitting on the enemy
		// cannot block the sight rays.
		shieldEffect.layer = 2;


		// Skin ability 3 makes enemies lighter, so impulses, including those from the player, move
		// them further.
		int skinAbility = GameData.getSkinAbility (LevelMain.skinIndex);
		if (skinAbility == 3) {
			gameObject.GetComponent<Rigidbody>().mass*=0.85f;
		}
	}
	
	void Update(){
		float delta = Time.deltaTime;

		if (respawnPoints == null) {
			// Called here only to fetch the respawn points and hide their markers; the returned
			// position is discarded.
			getRespawnPosition(); 
		}


		shieldEffect.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		shieldEffect.transform.localScale = new Vector3(shieldEffectTargetScale,shieldEffectTargetScale,shieldEffectTargetScale);
		
		//anti rotation
		if(thisRigidBody==null){
			thisRigidBody = gameObject.GetComponent<Rigidbody>();
		}
		// Damps spin with a torque against the angular velocity, scaled by 40 times frame time,
		// which slows rolling without stopping it at once.
		thisRigidBody.inertiaTensorRotation = new Quaternion(0.01f,0.01f,0.01f,1);
		thisRigidBody.AddTorque(-thisRigidBody.angularVelocity*40*delta);
		
		//velocity correction
		if(thisRigidBody.velocity.magnitude<0.01f){
			thisRigidBody.velocity = new Vector3(0, 0, 0);
		}
						
		lastActionCounter+=delta;

		if(willMakeSecondHitStage==1){
			willMakeSecondHitCounter+=delta;
		}
		// After more than a second in stage 1, the counter is pushed past the limit, so the
		// attempt block below fires this frame as the second hit.
		if(willMakeSecondHitStage==1 && willMakeSecondHitCounter>willMakeSecondHitCounterLimit){
			willMakeSecondHitStage=2;
			lastActionCounter = actionCounterLimit+1;//force enemy make action which is second hit
		}
		
		// 100 only keeps the dodge test false for enemies without ability 4.
		float dist = 100;
		
		//if drunked ball and detected ball and in detect box and detect interval passed - attempt to evasion
		if(ability==4){
			lastEvasionInterval+=delta;
			dist = (player.transform.position - transform.position).magnitude;
		}
		
		// A dodge needs the player within 2 units and faster than 2, this enemy slower than 2, and
		// more than a second since the last try.
		if(ability==4 && dist<2){
			if(player.GetComponent<Rigidbody>().velocity.magnitude>2){
				if(thisRigidBody.velocity.magnitude<2 && lastEvasionInterval>evasionIntervalLimit){				
					// A roll of 1 or 2 zeroes the interval and skips the dodge, so a dodge happens
					// with one chance in three. Either way, the interval restarts below.
					int rand = Random.Range(0,3);
					if(rand!=0){
						lastEvasionInterval = 0;
					}  
				   
					if(lastEvasionInterval!=0){
					Vector3 dir90l = player.transform.position-transform.position;
					Vector3 dir90r = player.transform.position-transform.position;
					dir90l = Quaternion.Euler(0, 90, 0) * dir90l;//rotated 90 degrees
					dir90r = Quaternion.Euler(0,-90, 0) * dir90r;//rotated 90 degrees
					
					// Picks one of the two directions perpendicular to the line to the player at
					// random, and applies an impulse of 30 along it.
					int lOrR = Random.Range(0,2);
					
					Vector3 dirResult = lOrR==1?dir90l:dir90r;
					Vector3 force = dirResult;
					force = Vector3.Normalize(force);
					force*=30;
					thisRigidBody.AddForce(force, ForceMode.Impulse);
						playerCtm.audioSource.PlayOneShot(playerCtm.redBallSound, SoundManager.globSoundVol*SoundManager.vsItemPickUpSound);
					}
					
					
					lastEvasionInterval = 0;
				}
			}
		}
		
		//Attempt to hit - verification 
		if(lastActionCounter+1<actionCounterLimit){
			b4TurnWarningStage=0;
			shieldEffectTargetScale=0;
			
			
		}
		else if(lastActionCounter+1>=actionCounterLimit){
			if(b4TurnWarningStage==0){
				b4TurnWarningStage = 1;
			}
		}
		
		// Runs once per cycle. The warning shows only if a hit would qualify now: a clear
		// seven-ray line to an unshielded player, distance below distanceLimit, height gap at most
		// distanceLimitY, summed absolute velocity at most 2, not sleeping, and ability other than
		// 7.
		if(b4TurnWarningStage==1){
			bool check=false;
			Vector3 playerPosCenter = player.transform.position;
			float rayP = 0.49f;//raybox factor
			bool playerInRayBox = false;
			bool rayCenter = CheckIsRaycastHitPlayer(0f, 0f, 0f, playerPosCenter);
			bool rayTop = CheckIsRaycastHitPlayer(0f, rayP, 0f, playerPosCenter);
			bool rayBottom = CheckIsRaycastHitPlayer(0f, -rayP, 0f, playerPosCenter);
			
			bool rayX1 = CheckIsRaycastHitPlayer(rayP, 0f, 0f, playerPosCenter);
			bool rayX2 = CheckIsRaycastHitPlayer(-rayP, 0f, 0f, playerPosCenter);
			
			bool rayZ1 = CheckIsRaycastHitPlayer(0f, 0f, rayP, playerPosCenter);
			bool rayZ2 = CheckIsRaycastHitPlayer(0f, 0f, -rayP, playerPosCenter);
			
			playerInRayBox = rayCenter&&rayTop&&rayBottom&&rayX1&&rayX2&&rayZ1&&rayZ2;
			
			Vector3 distVector = playerPosCenter-thisRigidBody.position;
			bool satisfyDistance = distVector.magnitude<distanceLimit;
			
			float distY = Mathf.Abs(player.transform.position.y-thisRigidBody.position.y);
			bool satisfyDistanceY = true;
			if(distY>distanceLimitY){satisfyDistanceY = false;}
			
			Vector3 thisVelocity = thisRigidBody.velocity;
			float qSpeed = Mathf.Abs(thisVelocity.x) + Mathf.Abs(thisVelocity.y) + Mathf.Abs(thisVelocity.z);
			if(!isSleeping && (ability != 7) &&  playerInRayBox && (playerCtm.isShield==false) && satisfyDistanceY && (satisfyDistance) && qSpeed<=2){
				check = true;
			}
			if(check){
				shieldEffectTargetScale = .22f;
			}
			else{
				shieldEffectTargetScale=0;
				// Failing pulls the attempt forward. With base and randomizer 10 and a limit of
				// 24, the new limit is 7.5 to 8.5 while the counter is already at 23, so the
				// attempt below runs this frame with no warning shown.
				actionCounterLimit = (actionCounterLimitBase+Random.Range(actionCounterLimit, actionCounterLimitBase+actionCounterLimitRandomizer))*0.25f;
			}
			b4TurnWarningStage=2;
		}
		
		//Attempt to hit
		if(lastActionCounter>actionCounterLimit && !isSleeping){
			// Aims at the player's x/z, jittered by up to accuracy either way, at the enemy's own
			// height so the push stays level.
			Vector3 evadeToPlayerPoint = player.transform.position;
			Vector3 desiredHitDirectionPoint = player.transform.position;
			evadeToPlayerPoint.x = evadeToPlayerPoint.x+accuracy-Random.value*(accuracy*2);
			evadeToPlayerPoint.z = evadeToPlayerPoint.z+accuracy-Random.value*(accuracy*2);
			evadeToPlayerPoint.y = thisRigidBody.position.y;

			// Ability 2 aims up to 0.8 units to one side of the player, perpendicular to the
			// enemy-to-player line.
			if(ability==2){
				//sly ball must evade from player
				Vector3 dir90l = desiredHitDirectionPoint-transform.position;
				Vector3 dir90r = desiredHitDirectionPoint-transform.position;
				dir90l = Quaternion.Euler(0, 90, 0) * dir90l;//rotated 90 degrees
				dir90r = Quaternion.Euler(0,-90, 0) * dir90r;//rotated 90 degrees
				dir90l = Vector3.ClampMagnitude(dir90l, 0.8f);
				dir90r = Vector3.ClampMagnitude(dir90r, 0.8f);
				dir90l = dir90l+desiredHitDirectionPoint;
				dir90r = dir90r+desiredHitDirectionPoint;

				int lOrR = Random.Range(0,2);

				Vector3 dirResult = lOrR==1?dir90l:dir90r;

				evadeToPlayerPoint.x = dirResult.x;
				evadeToPlayerPoint.z = dirResult.z;
				evadeToPlayerPoint.y = thisRigidBody.position.y;
			}
			
			//Ray-box detection start
			float rayP = 0.49f;//raybox factor
			bool playerInRayBox = false;
			bool rayCenter = CheckIsRaycastHitPlayer(0f, 0f, 0f, desiredHitDirectionPoint);
			bool rayTop = CheckIsRaycastHitPlayer(0f, rayP, 0f, desiredHitDirectionPoint);
			bool rayBottom = CheckIsRaycastHitPlayer(0f, -rayP, 0f, desiredHitDirectionPoint);
			
			bool rayX1 = CheckIsRaycastHitPlayer(rayP, 0f, 0f, desiredHitDirectionPoint);
			bool rayX2 = CheckIsRaycastHitPlayer(-rayP, 0f, 0f, desiredHitDirectionPoint);
			
			bool rayZ1 = CheckIsRaycastHitPlayer(0f, 0f, rayP, desiredHitDirectionPoint);
			bool rayZ2 = CheckIsRaycastHitPlayer(0f, 0f, -rayP, desiredHitDirectionPoint);
			
			playerInRayBox = rayCenter&&rayTop&&rayBottom&&rayX1&&rayX2&&rayZ1&&rayZ2;

			//Ray-box detection finish

			if(playerInRayBox && playerCtm.isShield==false){
				actionCounterLimit = actionCounterLimitBase +Random.Range(actionCounterLimitBase, actionCounterLimitBase+actionCounterLimitRandomizer);
			}
			else{
				actionCounterLimit = (actionCounterLimitBase +Random.Range(actionCounterLimitBase, actionCounterLimitBase+actionCounterLimitRandomizer))*0.5f;
			}
			int skinAbility = GameData.getSkinAbility (LevelMain.skinIndex);
			if (skinAbility == 1) {
				actionCounterLimit*=1.3f;
			}
			if(playerInRayBox && playerCtm.isShield==false){
				Vector3 dir = evadeToPlayerPoint-thisRigidBody.position;
				
				// Arena mode lifts both limits to 100, and they stay there for later warning
				// checks too.
				if(LevelMain.gameMode==LevelMain.GAME_MODE_ARENA){
				distanceLimit=100;
				distanceLimitY=100;
				}
				
				bool satisfyDistance = dir.magnitude<distanceLimit;
				
				float distY = Mathf.Abs(player.transform.position.y-thisRigidBody.position.y);
				bool satisfyDistanceY = true;
				if(distY>distanceLimitY){satisfyDistanceY = false;}
				
				if(satisfyDistanceY && (satisfyDistance)){
					Vector3 thisVelocity = thisRigidBody.velocity;
					float qSpeed = Mathf.Abs(thisVelocity.x) + Mathf.Abs(thisVelocity.y) + Mathf.Abs(thisVelocity.z);
					
					if(willMakeSecondHitStage==2){
						qSpeed=0;//dont care about enemy speed in 2 hit situation
					}
					
					// Returning skips the counter reset, so a moving enemy retries every frame
					// until its summed speed is 2 or less. Stage 2 never returns here, because its
					// speed counts as 0.
					if(qSpeed>2){
						return;
					}
					
					
					//add power if items need it
					float pwr = impulsePower;
					if (skinAbility == 2) {
						pwr*=0.85f;
					}
					dir.Normalize();
					dir*=pwr;
					
					// Ability 3 may queue the second hit before this impulse is applied.
					executeAbility(ability, thisRigidBody);
					thisRigidBody.AddForce(dir, ForceMode.Impulse);
					
					
					//make second hit effect - after enemy hit player getting higher than it layes back and player falls under it and it calc new direction and make second hit
					if(willMakeSecondHitStage==2){
						willMakeSecondHitStage=0;
						willMakeSecondHitCounter=0;
					}
				}
			}
			// Reached after every attempt that did not return early, whether or not a push
			// happened.
			lastActionCounter = 0;
		}
		// A forced second hit that was not made this frame, for example because the enemy is
		// sleeping, blocked or too far, is dropped rather than retried.
		if(willMakeSecondHitStage==2){
			willMakeSecondHitStage=0;
			willMakeSecondHitCounter=0;
		}
	}
	
	/// <summary>
	/// Only ability 3 has a side effect here. With one chance in three, and only when no second hit
	/// is pending, it enters stage 1, so Update forces another hit after
	/// willMakeSecondHitCounterLimit seconds.
	/// </summary>
	void executeAbility(int abilityIndex, Rigidbody thisRigidBody){
		
		switch(abilityIndex){
		case 3:
			//DarkBlue
			int rand = Random.Range(0,3);
			if(rand==0 && (willMakeSecondHitStage==0)){
				willMakeSecondHitStage = 1;
			}
			break;
		}
	}

	/// <summary>
	/// Casts a ray parallel to the enemy-player line, with both ends shifted by the same offset.
	/// Returns true only if the nearest hit, after skipping Enemy, Item and PlayerShield tags, is
	/// the object named Player. RaycastAll has no distance limit and returns hits unordered, hence
	/// the manual closest search; with no qualifying hit, the result is false.
	/// </summary>
	bool CheckIsRaycastHitPlayer(float x, float y, float z, Vector3 playerPosition){
		
		bool result = false;
		Vector3 rayStart = new Vector3(gameObject.transform.position.x+x, 
		                               gameObject.transform.position.y+y, 
		                               gameObject.transform.position.z+z);
		Vector3 rayEnd = new Vector3(playerPosition.x+x, 
		                             playerPosition.y+y, 
		                             playerPosition.z+z);
		Vector3 rayThrowVector = rayEnd-rayStart;
		rayThrowVector.Normalize();
		RaycastHit[] hits = Physics.RaycastAll(rayStart, rayThrowVector);
		int objectClosestIndex = -1;
		// Only a ceiling above any expected hit distance.
		float closestValue = 10000;
		
		for(int i=0; i<hits.Length; i++){
			RaycastHit rayHit = hits[i];
			Vector3 rayHitLength = rayHit.point-rayStart;
			if(rayHit.transform.gameObject.tag=="Enemy" || 
			   rayHit.transform.gameObject.tag == "Item" ||
			   rayHit.transform.gameObject.tag == "PlayerShield"){
				continue;
			}
			
			if(rayHitLength.magnitude<closestValue){
				objectClosestIndex = i;
				closestValue = rayHitLength.magnitude;
			}
		}
		if(objectClosestIndex>=0){
			RaycastHit rayHit = hits[objectClosestIndex];
			if(rayHit.transform.gameObject.name=="Player"){
				result = true;
			}
		}

		return result;
	}

	void OnCollisionEnter(Collision hit){
		//hit hole
		Hole hole = hit.gameObject.GetComponent<Hole>();
		// Falling into a hole scores: score, plus 10% under skin ability 8 (250 becomes 275). The
		// combo timer is set to 3, or 4 under skin ability 5.
		if(hole!=null){
			int addScore = score;
			int skinAbility = GameData.getSkinAbility (LevelMain.skinIndex);
			if (skinAbility == 8) {//"Dice":
				addScore+=(int)(score*0.1f);
			}
			LevelMain.score+=addScore;
			LevelMain.comboStarTimer = 3;
			
			if (skinAbility == 5) {//"Star":
				LevelMain.comboStarTimer = 4;
			}
			
			// From the second counted hole on, adds scoreStarCombo times the combo count (a count
			// of 3 adds 3 × scoreStarCombo) and reports the total as a combo.
			LevelMain.comboStarCounter++;
			if(LevelMain.comboStarCounter>=2){
				int extraScore = LevelMain.scoreStarCombo*LevelMain.comboStarCounter;
				LevelMain.score+=extraScore;
				LevelMain.showScorePickInfo(addScore+extraScore, this.gameObject.transform.position, true, LevelMain.comboStarCounter, string.Empty, 0);
				Achievements.tryAchieve(2, LevelMain.comboStarCounter);
			}
			else{
				LevelMain.showScorePickInfo(addScore, this.gameObject.transform.position, false, 1, string.Empty, 0);
			}
			LevelMain.updateScoreGUI();
			
			// Each enemy creates its drop effect once and replays it; Stop before Play restarts a
			// burst that is still running.
			if(dropEffect==null){
				dropEffect = (GameObject)Instantiate(Resources.Load("EnemyDropEffect"));	
			}
			dropEffect.GetComponent<ParticleSystem>().Stop();
			dropEffect.GetComponent<ParticleSystem>().Play();
			dropEffect.transform.position = this.transform.position;
			
			if(playerCtm.isActiveAndEnabled){
				playerCtm.audioSource.PlayOneShot(playerCtm.itemPickUpSound, SoundManager.globSoundVol*SoundManager.vsItemPickUpSound);
			}
			
			// Adventure mode removes the enemy. Arena mode puts it back at a random spawn point,
			// at rest, with its attack timer restarted.
			if(LevelMain.gameMode==LevelMain.GAME_MODE_ADV){
				gameObject.SetActive(false);
			}else{//arena
				gameObject.transform.position = getRespawnPosition();
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0,0,0);
				lastActionCounter = 0;
			}
			// Reset here because Update, which normally sets this scale, stops running once the
			// object is inactive.
			shieldEffect.transform.localScale = new Vector3 (0, 0, 0);
		}
		
		//ball to ball - sound
		Enemy en = hit.gameObject.GetComponent<Enemy>();
		if(en!=null){
			if(playerCtm.isActiveAndEnabled){
				playerCtm.audioSource.PlayOneShot(playerCtm.ballToBallSound, SoundManager.globSoundVol*SoundManager.vsBallToBallSound);
			}	
		}
		
		switch (hit.gameObject.tag) {
		case "Ground":
			if(playerCtm.isActiveAndEnabled){
				// The thud plays only above a relative speed of 2.
				if(hit.relativeVelocity.magnitude>2){
					playerCtm.audioSource.PlayOneShot(playerCtm.hitThudSound, SoundManager.globSoundVol*SoundManager.vsHitThudSound);
				}
			}
			break;
		
		case "Item":
			//do not pick up items if player dead
			if(LevelMain.levelCompleteStage>=3){
				return;
			}
			ItemObject itemObj = hit.gameObject.GetComponent<ItemObject>();
			if(itemObj.itemDataIndex>0){//do not consume items banks, ads
				return;
			}
			// Adventure pickups disappear. Arena pickups are lifted 100 units out of play, and
			// their back counter restarts for re-placing.
			if(LevelMain.gameMode==LevelMain.GAME_MODE_ADV){
				hit.gameObject.SetActive(false);
			}
			Items.executePickUp(itemObj, hit.transform.position);
			
			// The scene effect is found on first use and cached; Stop then Play restarts it at the
			// item.
			if(!PickUpStarEffect) {
				PickUpStarEffect = GameObject.Find("PickUpStarEffect");
			}
			if(!PickUpStarEffectParticleSystem) {
				PickUpStarEffectParticleSystem = PickUpStarEffect.GetComponent<ParticleSystem>();
			}
			PickUpStarEffectParticleSystem.Stop();
			PickUpStarEffect.transform.position = hit.gameObject.transform.position;
			PickUpStarEffectParticleSystem.Play();
			
			if(LevelMain.gameMode==LevelMain.GAME_MODE_ARENA){
				hit.gameObject.transform.position = new Vector3 (hit.gameObject.transform.position.x, hit.gameObject.transform.position.y + 100, hit.gameObject.transform.position.z);
				itemObj.backCounterCurrent = itemObj.backCounterMax;
				itemObj.placedBack = false;
			}
			
			if(playerCtm.isActiveAndEnabled){
				playerCtm.audioSource.PlayOneShot(playerCtm.itemPickUpSound, SoundManager.globSoundVol*SoundManager.vsItemPickUpSound);
			}	
			break;
		}
	}
	
	/// <summary>
	/// On the first call, fetches the ArenaRespawnPoint objects and hides their renderers, then
	/// picks one at random; integer Random.Range excludes the maximum. Arena mode jitters x and z
	/// by up to 0.5, and other modes get the origin.
	/// </summary>
	public Vector3 getRespawnPosition(){
		if(respawnPoints==null){
			respawnPoints = GameObject.FindGameObjectsWithTag("ArenaRespawnPoint");
			for(int i=0; i<respawnPoints.Length; i++){
				respawnPoints[i].GetComponent<Renderer>().enabled = false;
			}
		}
		int respCount = respawnPoints.Length;
		int respSelected = Random.Range(0, respCount);
		Vector3 result;
		if(LevelMain.gameMode==LevelMain.GAME_MODE_ARENA){
			result = new Vector3(respawnPoints[respSelected].transform.position.x + Random.Range(-0.5f, 0.5f),
			                     respawnPoints[respSelected].transform.position.y, 
			                     respawnPoints[respSelected].transform.position.z + Random.Range(-0.5f, 0.5f));
		}
		else{
			result = new Vector3 (0, 0, 0);
		}
		return result;
	}

	/// <summary>
	/// Repeated calls with the same value do nothing. A real change restarts the counter at 1 to
	/// 1+limit/3 (a limit of 24 gives 1 to 9), so a woken enemy waits a while before attacking.
	/// </summary>
	public void makeSleep(bool val){
		if(isSleeping==val){
			return;
		}
		isSleeping = val;
		lastActionCounter = Random.Range(1, 1+actionCounterLimit/3);
	}
	
	/// <summary>
	/// Toggles collision between this enemy's collider and each collider in shields.
	/// </summary>
	void activateCollisionsWithShield(bool activate){
		foreach (GameObject shield in shields) {
			Collider collider1 = gameObject.GetComponent<Collider>();
			Collider collider2 = shield.GetComponent<Collider>();
			if (activate==false) {
				Physics.IgnoreCollision(collider1, collider2);
			} else {
				Physics.IgnoreCollision(collider1, collider2, false);
			}
		}
	}
}

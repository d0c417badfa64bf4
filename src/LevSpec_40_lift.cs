/*
 * Runs a lift's scripted sequence as a per-frame state machine keyed on curStage, which stays 0
 * until another script sets it to 1. Stage 1 raises the lift to y 4, and stage 2 spins it up.
 * Stage 3 rises fast while holding the player on top and widening the camera view, and stage 4
 * slows both spin and rise. Stage 5 resets the camera and moves the hole_top2 object, and stage 6
 * shrinks the lift's height until stage 7 ends all work.
 */
using UnityEngine;

public class LevSpec_40_lift : MonoBehaviour {
	// cur stage for any lift as SHAPE desctructuring or controlled move etc...
	public int curStage = 0;
	private float rotatePower = 0;
	private float movePower = 0;
	float fovBase = 60f;

	private GameObject mainCam, mpcr, player;
    

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Scene objects are looked up each frame until found, so they can appear after Start.
		if (player == null)
			player = GameObject.Find ("Player");
		if (mpcr == null)
			mpcr = GameObject.Find ("_MultipurposeCameraRig");
		if (mainCam == null)
			mainCam = GameObject.Find ("MainCamera");
		float delT = Time.deltaTime;
		if (curStage == 1) { // trigger event, lift a little to up
			this.gameObject.transform.Translate (Vector3.up * delT);
			if (this.gameObject.transform.position.y >= 4f) {
				curStage = 2;
			}
		}
		if (curStage == 2) { // slow speed spin
			this.gameObject.transform.Rotate (Vector3.up * delT * rotatePower);
			// Spin speed grows by 100 per second, so reaching 200 takes about two seconds.
			rotatePower += delT * 100;
			if (rotatePower >= 200) {
				curStage = 3;
			}
		} else if (curStage == 3) { 
			this.gameObject.transform.Rotate (Vector3.up * delT * rotatePower);
			// movePower is the rise a frame at the 30 frames a second that LevelMain sets.
			this.gameObject.transform.Translate (Vector3.up * movePower * delT * 30f);
			// Pins the player 1.7 above the lift's pivot so it rides along with the rise.
			player.transform.position = new Vector3 (player.transform.position.x, this.gameObject.transform.position.y + 1.7f, player.transform.position.z);
			if (movePower <= 1) {
				movePower += delT;
			}
			// The view widens by up to 30 degrees: movePower 1 gives 1 × 100 × 0.3 = 30, so the
			// field of view reaches 90.
			float plusFov = ((movePower * 100) * 0.3f);
			mpcr.GetComponent<UnityStandardAssets.Cameras.AutoCam>().m_MoveSpeed = 30f;
			mainCam.GetComponent<Camera> ().fieldOfView = fovBase + plusFov; 
			if (this.gameObject.transform.position.y >= 200) {
				curStage = 4;
			}
		} else if (curStage == 4) { // after start slow speed spin
			this.gameObject.transform.Rotate (Vector3.up * delT * rotatePower);
			this.gameObject.transform.Translate (Vector3.up * movePower * delT * 30f);
			player.transform.position = new Vector3 (player.transform.position.x, this.gameObject.transform.position.y + 1.7f, player.transform.position.z);
			if (rotatePower > 0) {
				rotatePower -= delT * 100;
			}
			if (rotatePower <= 0) {
				rotatePower = 0;
			}
			if (movePower > 0) {
				movePower -= delT;
			}
			if (movePower <= 0) {
				movePower = 0f;
			} 
			float plusFov = ((movePower * 100) * 0.3f);
			mainCam.GetComponent<Camera> ().fieldOfView = fovBase + plusFov; 
			// Both values are clamped to exactly 0 above, so this equality test can succeed.
			if (rotatePower == 0 && movePower == 0) {
				curStage = 5; 
			}
		} else if (curStage == 5) {
			mpcr.GetComponent<UnityStandardAssets.Cameras.AutoCam>().m_MoveSpeed = 3f;
			mainCam.GetComponent<Camera> ().fieldOfView = 60f; 
			GameObject trgr = GameObject.Find ("hole_top2");
			trgr.transform.position = new Vector3 (6.5f, 206.8f, 29.4f);
			curStage = 6;
		} else if (curStage == 6) { // desctructuring - minimizing scale from 1 to 0.1
			if (this.gameObject.transform.localScale.y >= 0.1f)
				this.gameObject.transform.localScale = new Vector3 (this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y - delT, this.gameObject.transform.localScale.z);
			else { 
				curStage = 7; 
			}
		}

	}
}

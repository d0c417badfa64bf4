/*
 * Drives camera effects for a long player fall as a staged state machine in Update. Stage 0 waits
 * for the player to drop below startFallPos and plays a wind sound. Stage 1 widens the field of
 * view with the player's vertical speed until endFallPos. Stages 2 to 4 ease the view back to
 * fovBase, and reaching y 25 in stage 3 force-breaks nine PredictBreakableIce objects once.
 */
using UnityEngine;

public class LevSpec_42_startfall: MonoBehaviour
{
    /// <summary>
    /// World heights: the widening effect runs from 210 down to 40.
    /// </summary>
    float startFallPos = 210f, endFallPos = 40f;
    int fallStage = 0;
    private GameObject player,  mainCam, mpcr;
    private Rigidbody playerRgb;
    private float fovBase = 60f, fallCounter = 0, fovOnEndFall = 60f;



    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
        // References are looked up lazily each frame until found, so they may appear after Start.
        if (mpcr == null)
            mpcr = GameObject.Find ("_MultipurposeCameraRig");
        if (mainCam == null)            
            mainCam = GameObject.Find ("MainCamera");
        if (player == null)
            player = GameObject.Find ("Player");
        if (playerRgb == null)
            playerRgb = player.GetComponent<Rigidbody>();
        if (fallStage == 0) { // first player fall trigger
            if (player.transform.position.y < startFallPos) {
                player.GetComponent<ClickToMove>().audioSource.PlayOneShot(player.GetComponent<ClickToMove>().windFallSound, SoundManager.globSoundVol * 0.5f);
                fallStage = 1;	
		

			} 

		} else if (fallStage == 1) { // speed up fall simulation with fov camera character pass speed descrase and fall to big chasm
			// Speed above 10.2 adds 1.5 degrees per unit. Falling at 30 gives (30 − 10.2) × 1.5 =
			// 29.7, so about 89.7 degrees; below 10.2 the view is left unchanged.
			float maxFallSpeed = Mathf.Abs (playerRgb.velocity.y);
			maxFallSpeed -= 10.2f;
			if (maxFallSpeed > 0)
				mainCam.GetComponent<Camera> ().fieldOfView = fovBase + (maxFallSpeed * 1.5f); 
                         
			if (player.transform.position.y < endFallPos) {
				// Keeps the widened view so the later stages ease it down from there instead of
				// snapping back.
				fovOnEndFall = mainCam.GetComponent<Camera> ().fieldOfView;
				fallStage = 2;
			} 
		} else if (fallStage == 2) { // fall freedom fov descrase to normal
			mainCam.GetComponent<Camera> ().fieldOfView = fovOnEndFall; 
			// Narrows by 100 degrees per second; once at or below fovBase the value is set back to
			// fovBase.
			if (fovOnEndFall > fovBase)
				fovOnEndFall -= Time.deltaTime * 100;
			else
				fovOnEndFall = fovBase;
			if (player.transform.position.y < 25) {
				fallStage = 3;
			} 
		} else if (fallStage == 3) {
			mainCam.GetComponent<Camera> ().fieldOfView = fovOnEndFall; 
			if (fovOnEndFall > fovBase)
				fovOnEndFall -= Time.deltaTime * 100;
			else
				fovOnEndFall = fovBase;
			GameObject breakIce1 = GameObject.Find ("PredictBreakableIce");
			GameObject breakIce2 = GameObject.Find ("PredictBreakableIce (1)");
			GameObject breakIce3 = GameObject.Find ("PredictBreakableIce (2)");
			GameObject breakIce4 = GameObject.Find ("PredictBreakableIce (3)");
			GameObject breakIce5 = GameObject.Find ("PredictBreakableIce (4)");
			GameObject breakIce6 = GameObject.Find ("PredictBreakableIce (5)");
			GameObject breakIce7 = GameObject.Find ("PredictBreakableIce (6)");
			GameObject breakIce8 = GameObject.Find ("PredictBreakableIce (7)");
			GameObject breakIce9 = GameObject.Find ("PredictBreakableIce (8)"); 
			breakIce1.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce2.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce3.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce4.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce5.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce6.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce7.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce8.GetComponent<PredictBreakIce> ().forceBreak ();
			breakIce9.GetComponent<PredictBreakIce> ().forceBreak ();
			// Moving straight on to stage 4 makes the ice break only once.
			fallStage = 4;
		} else if (fallStage == 4) {
			mainCam.GetComponent<Camera> ().fieldOfView = fovOnEndFall; 
			if (fovOnEndFall > fovBase)
				fovOnEndFall -= Time.deltaTime * 100;
			else
				fovOnEndFall = fovBase;
		}
        
        // fallCounter gathers the seconds spent in stages 1 to 3.
        if (fallStage > 0 && fallStage < 4) {
            fallCounter += Time.deltaTime;
        }
    }
}

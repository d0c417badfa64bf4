/*
 * Sets curStage of the lift_lev_40 lift to 1, once, on the first hard enough hit from a Player- or
 * Enemy-tagged object or from any object with a Rigidbody.
 */
using UnityEngine;

public class LevSpec_40_Lift_trigger : MonoBehaviour {
    

	private int isBrokenStage = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision hit)
	{	
		Rigidbody hitRgb = hit.gameObject.GetComponent<Rigidbody>();
		if (hit.gameObject.tag == "Player" || hit.gameObject.tag == "Enemy" || hitRgb) {	
			if (isBrokenStage == 0) {
				// Closing speed along the first contact normal; only a hit above 1 counts, and
				// isBrokenStage then blocks any repeat.
				float len = Vector3.Dot(hit.contacts[0].normal, hit.relativeVelocity);
					if (len > 1) {
						isBrokenStage = 1;
						GameObject lift = GameObject.Find ("lift_lev_40");
						LevSpec_40_lift lift_40 = lift.GetComponent<LevSpec_40_lift>();
						lift_40.curStage = 1;
					}
			}
		}
	}
}

using UnityEngine;

public class LevSpec30_LiftTrigger1_Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision hit)
	{	
		if (hit.gameObject.tag == "Player") {	
			GameObject lift = GameObject.Find ("SpecialLift_30_1");
			lift.GetComponent<Obstacle>().moveSpeed = 3f;
			this.gameObject.SetActive (false);
		}
	}
}

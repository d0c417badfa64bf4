using UnityEngine;

public class LevSpec_30_LiftTrigger_1_Stop : MonoBehaviour {

	bool stopped = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (stopped)
			return;
		if (this.gameObject.transform.position.y >= 28.5f) {
			GetComponent<Obstacle>().moveSpeed = 0f;
			stopped = true;
		}
	}



}

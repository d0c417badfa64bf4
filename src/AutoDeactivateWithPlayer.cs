/*
 * Hides its own GameObject as soon as no active object named "Player" can be found in the scene.
 */
using UnityEngine;

public class AutoDeactivateWithPlayer : MonoBehaviour {
	GameObject player;

	void Start () {
	
	}
	
	void Update () {
		if(player==null) {
			player = GameObject.Find("Player");
		}
		if(player==null || player.activeSelf==false) {
			gameObject.SetActive(false);
		}
	}
}

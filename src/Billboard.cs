/*
 * Each frame, faces the main camera, then flips half a turn about Y.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		
		transform.LookAt (Camera.main.transform.position, Vector3.up);
		transform.Rotate (new Vector3 (0, 180.0f, 0));
	}
}

/*
 * Spins this object about its Y axis at rtpower degrees per second, with dir setting the
 * direction.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour {
	public float rtpower = 500f;
	public float dir = 1f;
	void Start () {
	
	}
	
	void Update () {
		float dt = Time.deltaTime;
		gameObject.transform.Rotate(new Vector3(0f,dt*rtpower*dir,0f));
	}
}

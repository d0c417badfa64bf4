/*
 * Shows a marker that shrinks away. show resets it to scale 0.5 and makes it visible; Update then
 * shrinks it by 2 per second and hides it once it is below 0.05, about 0.225 s later.
 */
using UnityEngine;

public class TapPosition : MonoBehaviour
{
	private bool shown;
	private float normalScale = 0.5f;
	private Vector3 currentScale = new Vector3 (0.5f, 0.5f, 0.5f);

	// Use this for initialization
	void Start ()
	{
		GetComponent<Renderer> ().enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		float delT = Time.deltaTime;
		if (shown) {
			float scalar = currentScale.x; 
			scalar -= (2 * delT);
			currentScale.Set (scalar, scalar, scalar);
			transform.localScale = currentScale; 
			if (currentScale.x < 0.05) {
				GetComponent<Renderer> ().enabled = false;
				shown = false;
			}
		}
	}

	public void show ()
	{
		currentScale = new Vector3 (normalScale, normalScale, normalScale);
		transform.localScale = currentScale; 
		shown = true;
		GetComponent<Renderer> ().enabled = true;

	}
}

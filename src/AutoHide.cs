/*
 * Counts frame time and deactivates the object once, after more than hideCounterLimit seconds.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour{

	public float hideCounter = 0;
	public float hideCounterLimit = 1;
	bool visible = true;

	void Start () {
	
	}
	
	void Update () {
		hideCounter+=Time.deltaTime;
		if(hideCounter>hideCounterLimit && visible)
		{
			visible = false;
			gameObject.SetActive(false);
		}
	}


}

/*
 * Defines a component whose Start and Update are empty, adding no behavior.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
    

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

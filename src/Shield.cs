/*
 * Makes the shield pass through the object named Player by disabling collisions between their two
 * colliders, and gives the shield the transparent material.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

    GameObject player;
    public Material transparentMaterial;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.Find("Player");
        Collider shieldCollider = gameObject.GetComponent<Collider>();
        Collider playerCollider = player.GetComponent<Collider>();
        Physics.IgnoreCollision(shieldCollider, playerCollider);
        gameObject.GetComponent<Renderer>().sharedMaterial = transparentMaterial;
    }
	
	// Update is called once per frame
	void Update ()
    {
    }
}

/*
 * Holds an array of skin materials assigned in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class SkinData : MonoBehaviour {
	public Material[] skins;

	void Start () {
	}
	
	void Update () {
	
	}
}

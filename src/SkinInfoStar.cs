using UnityEngine;
using UnityEngine.UI;

public class SkinInfoStar : MonoBehaviour {

	public Sprite enabledImage;
	public Sprite disabledImage;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}

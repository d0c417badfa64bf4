using UnityEngine;
using UnityEngine.UI;

public class ImageLevelCmpStar : MonoBehaviour {
    public Sprite spriteGrey;
    public Sprite spriteGolden;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

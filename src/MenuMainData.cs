/*
 * Initializes item data, caches the main menu's canvases in static fields for other menu scripts,
 * and hides the play canvas; each frame it keeps the screen in landscape.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMainData : MonoBehaviour {
	public static GameObject optionsCanvas;
	public static GameObject playCanvas;
	public static GameObject homeCanvas;
	void Start () {
		Items.initItems();
		optionsCanvas = GameObject.Find ("OptionsCanvas");
		playCanvas = GameObject.Find ("PlayCanvas");
		homeCanvas = GameObject.Find ("HomeCanvas");
		// The canvas is hidden only after the lookups, since GameObject.Find skips inactive
		// objects.
		playCanvas.SetActive (false);
	}
	
	void Update () {
		// Both portrait poses and LandscapeLeft map to Landscape; only LandscapeRight keeps its
		// own side.
		if(Input.deviceOrientation==DeviceOrientation.Portrait && Screen.orientation!=ScreenOrientation.Landscape)
		{
			Screen.orientation = ScreenOrientation.Landscape;
		}
		if(Input.deviceOrientation==DeviceOrientation.PortraitUpsideDown && Screen.orientation!=ScreenOrientation.Landscape)
		{
			Screen.orientation = ScreenOrientation.Landscape;
		}
		if(Input.deviceOrientation==DeviceOrientation.LandscapeLeft && Screen.orientation!=ScreenOrientation.Landscape)
		{
			Screen.orientation = ScreenOrientation.Landscape;
		}
		if(Input.deviceOrientation==DeviceOrientation.LandscapeRight && Screen.orientation!=ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}

/*
 * Holds the global sound and music volume multipliers and the per-effect base volumes as static
 * fields; the two getters scale a base volume by the matching global setting.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static float globSoundVol = 1.0f;
	public static float globMusicVol = 1.0f;	
	public static float vsGameOver = 0.7f;
	public static float vsVictory = 0.7f;
	public static float vsItemPickUpSound = 0.5f;
	public static float bonusSound = 0.5f;
	public static float vsBallToBallSound = 1.0f;
	public static float vsHitThudSound = 0.3f;
	public static float vsTapSound = 0.5f;
	public static float vsBallToWallSound = 1.0f;
	public static float vsButtonClick = 0.5f;
	public static float vsballToIceCrackSound = 1.0f;

	/// <summary>
	/// For example, vsTapSound 0.5 with globSoundVol 0.8 gives 0.4.
	/// </summary>
	public static float getFinalSoundVol(float soundVol) {
		return soundVol*globSoundVol;
	}

	/// <summary>
	/// Music is halved after scaling, so a base of 1.0 with globMusicVol 1.0 gives 0.5.
	/// </summary>
	public static float getMusicSoundVol(float musicVol) {
		return musicVol*globMusicVol*0.5f;
	}
}

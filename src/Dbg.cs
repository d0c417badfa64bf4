/*
 * Debug output that is written only in the development build.
 */
using UnityEngine;

public static class Dbg {

	public static void log(string message) {
		if (LevelMain.ENV == LevelMain.ENV_DEV) {
			Debug.Log(message);
		}
	}
}

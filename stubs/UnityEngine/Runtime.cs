// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// Resources. The host sets the input for one frame; prefs live in a file the host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Reset() { timeScale = 1f; deltaTime = 0; realtimeSinceStartup = 0; }
		internal static void Advance()
		{
			// Both times follow the host's fixed frame length rather than the wall clock, so
			// realtimeSinceStartup is not real time as it is in Unity.
			deltaTime = Host.FrameTime * timeScale;
			realtimeSinceStartup += Host.FrameTime;
		}
	}

	public enum KeyCode { None, Escape, P }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static bool mouseDown;
		static Vector3 mouse;
		static Touch[] touches = new Touch[0];
		static float scroll;
		static KeyCode key;

		// The host's input for the next frame.
		public static void SetMouseDown(float x, float y) { mouseDown = true; mouse = new Vector3(x, y, 0); }
		public static void SetTouches(params Touch[] t) { touches = t; }
		public static void SetScroll(float d) { scroll = d; }
		public static void SetKey(KeyCode k) { key = k; }
		internal static void Clear() { mouseDown = false; touches = new Touch[0]; scroll = 0; key = KeyCode.None; }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only the left button can be down here, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		/// <summary>
		/// Unknown axis names give 0 here, while Unity throws an ArgumentException for an axis that
		/// is not set up.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, unlike Unity, which reports the real display or
		/// window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
	}

	public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static void OpenURL(string url) { Host.Event("[url] " + url); }
		public static void Quit() { Host.Event("[quit]"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Event("[log] " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.prefabs.ContainsKey(path) ? Host.prefabs[path] : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	// Strings, ints and floats by key, kept in a file when the host names one.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
			}
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static IEnumerable<KeyValuePair<string, string>> All() { return values.OrderBy(p => p.Key, StringComparer.Ordinal); }
		public static string GetString(string key, string def = "") { return values.ContainsKey(key) ? values[key] : def; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int def = 0) { int v; return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : def; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float def = 0) { float v; return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def; }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
	}
}

// The host's part of the game: it plays Unity's role on the stand-ins. It builds the "Menu"
// scene (Unity's first scene), runs frames, passes on the player's taps, keys and contacts, and
// answers the typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Session
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static int loads;

	public static void Start(string prefsFile)
	{
		Host.Reset(prefsFile);
		Host.BuildScene = name => { loads++; return Scenes.Build(name); };
		Host.Build(Prefabs.Register);
		Host.Start("Menu");
		Settle();
	}

	// Runs frames until every active script of a newly loaded scene has started.
	static void Settle()
	{
		Host.Frame();
		for (int i = 0; i < 10 && Host.Starting; i++) Host.Frame();
	}

	static GameObject Active(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Host.Event("[host] no active object " + name);
		return go;
	}

	static float F(string s) { return float.Parse(s, Inv); }

	static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }

	// What else the screen shows of an object: its rotation, and its sprite, material, light and
	// field of view where it has them.
	static string Looks(GameObject go)
	{
		string s = " rotation=" + go.transform.rotation;
		Image image = go.GetComponent<Image>();
		Renderer renderer = go.GetComponent<Renderer>();
		Light light = go.GetComponent<Light>();
		Camera cam = go.GetComponent<Camera>();
		if (image != null) s += " sprite=" + Name(image.sprite);
		if (renderer != null) s += " material=" + Name(renderer.material);
		if (light != null) s += " light=" + light.enabled + " intensity=" + light.intensity.ToString(Inv);
		if (cam != null) s += " fov=" + cam.fieldOfView.ToString(Inv);
		return s;
	}

	public static void Run(params string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			// A name keeps its " (n)" suffix, as in "PredictBreakableIce (1)".
			string[] c = Regex.Split(args[i], @" +(?!\(\d+\))").Where(w => w.Length > 0).ToArray();
			if (c.Length == 0) continue;
			Host.Event("> " + args[i]);
			int scene = loads;
			try { Command(c); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Host.Event("[host] cannot read: " + args[i]);
			}
			if (loads != scene) Settle();
		}
	}

	static void Command(string[] c)
	{
		GameObject go;
		switch (c[0])
		{
			case "frames":
				Host.Frames(int.Parse(c[1], Inv));
				break;
			case "click":
				go = Active(c[1]);
				Button b = go == null ? null : go.GetComponentInChildren<Button>();
				// A button whose own or a parent's scale is zero cannot be touched.
				if (b != null && b.interactable && b.enabled && b.transform.lossyScale.x != 0 && b.transform.lossyScale.y != 0) Host.Run(() => b.onClick.Invoke());
				else if (go != null) Host.Event("[host] " + c[1] + " does not respond");
				Host.Frame();
				break;
			case "tap":
				Input.SetMouseDown(F(c[1]), F(c[2]));
				Host.Frame();
				break;
			case "key":
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1]));
				Host.Frame();
				break;
			case "scroll":
				Input.SetScroll(F(c[1]));
				Host.Frame();
				break;
			case "pinch":
				float d = F(c[1]) / 2;
				Input.SetTouches(
					new Touch { position = new Vector2(540, 360), deltaPosition = new Vector2(d, 0) },
					new Touch { position = new Vector2(740, 360), deltaPosition = new Vector2(-d, 0) });
				Host.Frame();
				break;
			case "hit":
				GameObject a = Active(c[1]), other = Active(c[2]);
				if (a != null && other != null && !Host.Contact(a, other, F(c[3]))) Host.Event("[host] no contact between " + c[1] + " and " + c[2]);
				break;
			case "move":
				go = Active(c[1]);
				if (go != null) go.transform.position = new Vector3(F(c[2]), F(c[3]), F(c[4]));
				break;
			case "text":
				go = Active(c[1]);
				Text[] t = go == null ? null : go.GetComponent<Text>() != null ? new[] { go.GetComponent<Text>() } : go.GetComponentsInChildren<Text>();
				if (go != null) Host.Event("[text] " + c[1] + ": " + (t.Length == 0 ? "(none)" : string.Join(" | ", t.Select(x => x.text))));
				break;
			case "state":
				go = Host.Objects.FirstOrDefault(o => o.name == c[1]);
				if (go == null) Host.Event("[host] no object " + c[1]);
				else Host.Event("[state] " + c[1] + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " scale=" + go.transform.localScale + Looks(go));
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.All()) Host.Event("[prefs] " + p.Key + " = " + p.Value);
				break;
			case "scene":
				Host.Event("[scene] " + Application.loadedLevelName);
				break;
			default:
				Host.Event("[host] unknown command " + c[0]);
				break;
		}
	}
}

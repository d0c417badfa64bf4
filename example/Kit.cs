// Builders for the host's scenes: objects, UI widgets and blank art placeholders, set up as
// Unity's inspector would leave them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
	/// <summary>
	/// Sets the tag, then parents with worldPositionStays false so localPosition is measured from
	/// the parent; with a null parent the object is a root and localPosition is its world position.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Shorthand for an untagged object at the parent's origin.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null) { return Obj(name, parent, Vector3.zero); }

	public static GameObject Ui(string name, Transform parent)
	{
		// The RectTransform is given at creation, so UI components added later sit on it; no tag
		// or position is set.
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A button as Unity's UI makes it: an Image, the Button with its inspector listener, and a
	// child "Text".
	public static Button Btn(string name, Transform parent, UnityAction onClick = null)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		// Every button gets a child label named "Text" with empty text.
		Label("Text", go.transform);
		return b;
	}

	public static void Labels(GameObject parent, string names)
	{
		// Makes one empty label per space-separated name, in the order given.
		foreach (string n in names.Split(' ')) Label(n, parent.transform);
	}

	public static GameObject Img(string name, GameObject parent)
	{
		GameObject go = Ui(name, parent.transform);
		go.AddComponent<Image>();
		return go;
	}

	public static Button[] Btns(GameObject parent, string names, params UnityAction[] onClick)
	{
		string[] n = names.Split(' ');
		Button[] b = new Button[n.Length];
		// Listeners pair with names by position, and names past the last listener get none:
		// "PauseButton cameraAutorotateButton cameraSettingsSave" with one listener wires only
		// PauseButton.
		for (int i = 0; i < n.Length; i++) b[i] = Btn(n[i], parent.transform, i < onClick.Length ? onClick[i] : null);
		return b;
	}

	/// <summary>
	/// These blank assets carry only a name.
	/// </summary>
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Material Mat(string name) { return new Material { name = name }; }
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }

	public static Material[] Mats(string prefix, int count)
	{
		Material[] m = new Material[count];
		// Names count from zero: Mats("skin_", 3) gives skin_0, skin_1 and skin_2.
		for (int i = 0; i < count; i++) m[i] = Mat(prefix + i);
		return m;
	}

	// A ball: sphere collider, rigidbody and renderer.
	public static GameObject Ball(string name, Transform parent, Vector3 position, string tag, float mass = 1f)
	{
		GameObject go = Obj(name, parent, position, tag);
		go.AddComponent<SphereCollider>();
		go.AddComponent<Rigidbody>().mass = mass;
		// Each ball gets its own material, named after the ball.
		go.AddComponent<Renderer>().sharedMaterial = Mat(name);
		return go;
	}

	public static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, position, tag);
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<Renderer>();
		return go;
	}

	public static Camera Cam(string name, Transform parent, Vector3 position, Vector3 lookAt, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, position, tag);
		// LookAt runs after the position is set, so the camera turns from its final world position
		// toward the world point lookAt.
		go.transform.LookAt(lookAt);
		return go.AddComponent<Camera>();
	}

	public static AudioSource Audio(GameObject go, string clip = null)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		// With no clip name, the AudioSource is left without a clip.
		if (clip != null) a.clip = Clip(clip);
		return a;
	}
}

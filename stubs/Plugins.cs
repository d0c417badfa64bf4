// Stand-ins for the plugins the game ships with: LeanTween (scale, move and moveLocalY tweens in
// game time, linear), the sharing plugin AppAdvisory.SharingSystem.VSSHARE (a blank screenshot,
// the shared text printed), Standard Assets' AutoCam (its move speed) and the SceneManagement
// namespace the tutorial names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutSine, easeOutElastic, easeOutBounce, easeOutQuad, easeInBack }

public class LTDescr
{
	internal GameObject target;
	internal Action<Vector3> apply;
	internal Func<Vector3> read;
	internal Vector3 from, to;
	internal float delay, duration, elapsed;
	internal bool begun;
	public int id { get; internal set; }
	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;

	static LTDescr Add(GameObject go, Vector3 to, float time, Func<Vector3> read, Action<Vector3> apply)
	{
		LTDescr d = new LTDescr { target = go, to = to, duration = time, read = read, apply = apply, id = ++lastId };
		tweens.Add(d);
		return d;
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return Add(go, to, time, () => go.transform.localScale, v => go.transform.localScale = v);
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		return Add(go, to, time, () => go.transform.position, v => go.transform.position = v);
	}

	public static LTDescr moveLocalY(GameObject go, float y, float time)
	{
		return Add(go, new Vector3(0, y, 0), time, () => new Vector3(0, go.transform.localPosition.y, 0),
			v => go.transform.localPosition = new Vector3(go.transform.localPosition.x, v.y, go.transform.localPosition.z));
	}

	public static void cancel(int id) { tweens.RemoveAll(t => t.id == id); }
	public static bool isTweening(GameObject go) { return tweens.Any(t => t.target == go); }
	internal static void Clear() { tweens.Clear(); }

	internal static void Step(float dt)
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			if (!t.target) { tweens.Remove(t); continue; }
			t.elapsed += dt;
			if (t.elapsed < t.delay) continue;
			if (!t.begun) { t.begun = true; t.from = t.read(); }
			float k = t.duration <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
			t.apply(t.from + (t.to - t.from) * k);
			if (k >= 1) tweens.Remove(t);
		}
	}
}

namespace AppAdvisory.SharingSystem
{
	public static class VSSHARE
	{
		public static event Action<Texture2D> OnScreenshotTaken;
		public static void DOTakeScreenShot()
		{
			if (OnScreenshotTaken != null) OnScreenshotTaken(new Texture2D(Screen.width, Screen.height));
		}
		public static void DOShareScreenshot(string text) { Host.Event("[share] " + text); }
	}
}

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
		public float m_MoveSpeed = 3f;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}

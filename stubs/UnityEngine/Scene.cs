// Stand-in for Unity's scene components: Camera (pinhole projection), AudioSource and AudioClip
// (printed as host events), and the effect and art types that only keep their values
// (ParticleSystem, Light, Renderer, Material, Mesh, MeshFilter, Sprite, Texture2D).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (Mathf.Abs(c.z) < 1e-5f) c.z = 1e-5f;
			return new Vector3(Screen.width * 0.5f + c.x / c.z * Focal, Screen.height * 0.5f + c.y / c.z * Focal, c.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 d = new Vector3(s.x - Screen.width * 0.5f, s.y - Screen.height * 0.5f, Focal);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake;
		static string Name(AudioClip c) { return c == null ? "none" : c.name; }
		static string Vol(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

		public void PlayOneShot(AudioClip c, float volumeScale = 1f)
		{
			Host.Event("[sound] " + Name(c) + " " + Vol(volumeScale));
		}

		void Music(string what) { Host.Event("[music] " + what + " " + Name(clip) + " " + Vol(volume)); }
		public void Play() { Music("play"); }
		public void Pause() { Music("pause"); }
		public void Stop() { Music("stop"); }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop do nothing here, while Unity starts and stops emitting particles.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Object
	{
		/// <summary>
		/// The width and height are ignored here, and unlike Unity's Texture2D there is no pixel
		/// data and no size to read back.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class NavMeshAgent : Behaviour
	{
	}
}

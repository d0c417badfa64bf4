// Stand-in for Unity's physics, kept plain: a non-kinematic rigidbody moves by its velocity each
// frame and is slowed by a simple damping; no gravity and no collision response. Sphere and box
// colliders answer raycasts (layer masks honoured, layer 2 ignores rays); contacts come from the
// host (Host.Contact).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public float sleepThreshold = 0.005f;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += Change(torque, mode);
		}

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: return f / mass;
				default: return f / mass * Time.deltaTime;
			}
		}

		/// <summary>
		/// The body jumps to the target immediately here, while Unity moves a rigidbody there
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		/// <summary>
		/// This does nothing here, while Unity recomputes the center of mass from the attached
		/// colliders.
		/// </summary>
		public void ResetCenterOfMass() { }

		internal void Step(float dt)
		{
			if (isKinematic || dt <= 0) return;
			transform.position = transform.position + velocity * dt;
			velocity = Damp(velocity, dt);
			// The angular velocity is only damped and never turns the transform, unlike Unity,
			// which rotates the body by it.
			angularVelocity = Damp(angularVelocity, dt);
		}

		static Vector3 Damp(Vector3 v, float dt)
		{
			float m = v.magnitude, slowed = m * (1f - 0.5f * dt) - 0.2f * dt;
			return slowed <= 0 ? Vector3.zero : v * (slowed / m);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// Distance along the ray to the surface, or -1; a ray that starts inside misses.
		internal virtual float Hit(Ray ray, out Vector3 normal) { normal = Vector3.zero; return -1; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override float Hit(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 oc = ray.origin - c;
			if (oc.sqrMagnitude <= r * r) return -1;
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0) return -1;
			float d = -b - Mathf.Sqrt(disc);
			if (d < 0) return -1;
			normal = (ray.GetPoint(d) - c).normalized;
			return d;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override float Hit(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 s = transform.lossyScale;
			Vector3 half = Vector3.Scale(s, size) * 0.5f;
			Vector3 o = inv * (ray.origin - transform.TransformPoint(center)), d = inv * ray.direction;
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z) };
			if (Mathf.Abs(o.x) <= ha[0] && Mathf.Abs(o.y) <= ha[1] && Mathf.Abs(o.z) <= ha[2]) return -1;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(da[i]) < 1e-8f) { if (Mathf.Abs(oa[i]) > ha[i]) return -1; continue; }
				float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Mathf.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0) return -1;
			Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
			normal = transform.rotation * (da[axis] > 0 ? -n : n);
			return tmin;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collision(GameObject other, Vector3 normal, Vector3 relativeVelocity)
		{
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
			// The contact point is the other object's pivot position, not the touching surface
			// point that Unity reports.
			contacts = new[] { new ContactPoint { point = other.transform.position, normal = normal } };
		}
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Vector3 relativeVelocity { get; private set; }
		public ContactPoint[] contacts { get; private set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }
			else { ignored.Remove(Tuple.Create(a, b)); ignored.Remove(Tuple.Create(b, a)); }
		}

		internal static bool IsIgnored(Collider a, Collider b) { return ignored.Contains(Tuple.Create(a, b)); }

		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null) rb.Step(dt);
			}
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (!c.enabled || c.destroyed) continue;
					Vector3 n;
					float d = c.Hit(ray, out n);
					if (d >= 0 && d <= maxDistance) hits.Add(new RaycastHit { collider = c, point = ray.GetPoint(d), normal = n, distance = d });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(new Ray(origin, direction)); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}
}

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}

// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a registry of the loaded scene's objects with
// components, activation, tags, layers, copying (Instantiate) and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o)
		{
			if (IsNull(o)) return;
			GameObject go = o as GameObject;
			if (go != null) { go.DestroyAll(); return; }
			Component c = o as Component;
			// The component is removed at once here, while Unity only destroys objects after the
			// current Update loop.
			if (c != null && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; return; }
			o.destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Unity also accepts a component and copies its whole GameObject, but this stub throws
			// for anything other than a GameObject.
			if (go == null) throw new ArgumentException("only GameObjects are copied");
			return go.Copy();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool isAsset;

		// With typeof(RectTransform) among the types the object is a UI object.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Add(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			Host.Register(this);
			foreach (Type t in types) if (t != typeof(RectTransform)) Host.Created(Add(t));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Host.Awaken(this);
		}

		internal Component Add(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Add(typeof(T));
			Host.Created(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		// Self first, then the children depth first, in order; active objects only.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy && !isAsset) return;
			foreach (Component c in components) if (c is T) found.Add((T)(object)c);
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name is matched here, while Unity's Find also accepts a
			// slash-separated path through the hierarchy.
			return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal void DestroyAll()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyAll();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			Host.Unregister(this);
		}

		// A copy with its children and every component's field values, as Unity copies a prefab;
		// references into the copied hierarchy point at the copies.
		internal GameObject Copy()
		{
			Host.Hold();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				{
					// Every instance field, including private and non-serialized ones, is copied
					// here, while Unity's Instantiate copies only serialized fields and leaves the
					// rest at their defaults.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(pair.Key);
						Object o = v as Object;
						if (o != null && map.ContainsKey(o)) v = map[o];
						f.SetValue(pair.Value, v);
					}
				}
				MonoBehaviour mb = pair.Value as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; }
			}
			Host.Release();
			return copy;
		}

		GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[this] = copy;
			map[transform] = copy.transform;
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.CopyFrom(transform, parent);
			foreach (Component c in components.Skip(1)) map[c] = copy.Add(c.GetType());
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so setting it runs no OnEnable or OnDisable as
		/// Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTr;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTr; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		internal void CopyFrom(Transform other, Transform newParent)
		{
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
			if (newParent != null) SetParent(newParent, false);
			else { position = other.position; rotation = other.rotation; }
		}

		public Vector3 lossyScale
		{
			get { return parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.TransformPoint(localPosition); }
			set { localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Vector3 target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target - position, worldUp); }
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void Translate(Vector3 t) { position = position + TransformDirection(t); }

		public Transform GetChild(int i) { return children[i]; }
		public Transform root { get { return parentTr == null ? this : parentTr.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	/// <summary>
	/// Unlike Unity's RectTransform, this has no anchors, pivot, anchoredPosition or sizeDelta and
	/// behaves as a plain Transform.
	/// </summary>
	public class RectTransform : Transform
	{
	}
}

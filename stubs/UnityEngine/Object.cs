// Stand-in for the Unity engine (UnityEngine), not the engine itself: the object model that the
// game's scripts use (objects, game objects, components, behaviours and the transform hierarchy).
// Engine.cs runs it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and is false as a bool.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		/// <summary>Copies a game object with its children, components and their public fields.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			Engine.Awaken(copy);
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			(obj is Component c ? c.gameObject : (GameObject)obj).keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in FindObjectsOfType<Object>())
				if (type.IsInstanceOfType(found))
					return found;
			return null;
		}

		/// <summary>The components of active objects in the scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset, selfActive = true;
		public readonly Transform transform = new Transform();
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Attach(this, transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return selfActive; } }

		/// <summary>False for a prefab and everything under it: prefabs are not in the scene.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (GameObject go = this; ; go = go.transform.p.go)
				{
					if (!go.selfActive || go.destroyed)
						return false;
					if ((object)go.transform.p == null)
						return !go.asset;
				}
			}
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			selfActive = value;
			if (!was && activeInHierarchy)
				Engine.Awaken(this);
			else if (was && !activeInHierarchy)
				Engine.StopCoroutines(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Engine.Attach(this, c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Starts a coroutine by the name of a method of this script, private ones too.</summary>
		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
		}

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine, null); }

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>Only z turns, through Rotate.</summary>
		public Vector3 eulerAngles;

		internal Vector3 lossyScale
		{
			get { return (object)p == null ? localScale : new Vector3(localScale.x * p.lossyScale.x, localScale.y * p.lossyScale.y, 1); }
		}

		public Vector3 position
		{
			get
			{
				if ((object)p == null)
					return localPosition;
				Vector3 origin = p.position, scale = p.lossyScale;
				return new Vector3(origin.x + scale.x * localPosition.x, origin.y + scale.y * localPosition.y, origin.z + localPosition.z);
			}
			set { localPosition = Local(value, p); }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return p; }
			set
			{
				Vector3 world = position;
				if ((object)p != null)
					p.children.Remove(this);
				p = value;
				if ((object)value != null)
					value.children.Add(this);
				localPosition = Local(world, value);
			}
		}

		static Vector3 Local(Vector3 world, Transform parent)
		{
			if ((object)parent == null)
				return world;
			Vector3 origin = parent.position, scale = parent.lossyScale;
			return new Vector3((world.x - origin.x) / scale.x, (world.y - origin.y) / scale.y, world.z - origin.z);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(float x, float y, float z)
		{
			eulerAngles.z = ((eulerAngles.z + z) % 360 + 360) % 360;
		}

		public void Translate(Vector3 translation) { position = position + translation; }
	}
}

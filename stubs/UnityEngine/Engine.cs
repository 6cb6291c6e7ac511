// Stand-in for the Unity engine's player loop, not the engine itself. The host (the example or a
// test) drives it one frame at a time, holds keys, registers assets and builds the scenes that
// Application.LoadLevel names; what a player would see and hear goes to Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Logged lines, sounds that start, URLs opened, scene loads and script errors.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Builds the named scene in code, as Unity does from its scene file.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Keys that Input.GetKey finds held.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
		/// <summary>What Resources.Load finds, by name.</summary>
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string levelToLoad;
		internal static float deltaTime;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Component> putOff;
		static double clock;
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public double resumeAt;
			public int frame;
			public bool done;
		}

		/// <summary>A game object outside the scene, to be copied with Object.Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, trigger messages, destroys, then a requested
		/// level load.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			deltaTime = seconds * Time.timeScale;
			clock += deltaTime;
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (!r.done && r.frame != frame && clock >= r.resumeAt - 1e-6)
					Step(r);
			routines.RemoveAll(r => r.done);
			Physics2D.SendTriggers();
			DestroyDoomed();
			if (levelToLoad != null)
				Load();
			keysLastFrame.Clear();
			keysLastFrame.UnionWith(keys);
		}

		/// <summary>A fresh engine: no objects, assets, keys, saved settings or plug-in state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			routines.Clear();
			doomed.Clear();
			assets.Clear();
			keys.Clear();
			keysLastFrame.Clear();
			levelToLoad = null;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Physics2D.touching.Clear();
			Facebook.FB.IsInitialized = false;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
		}

		static MonoBehaviour[] Behaviours()
		{
			return Array.FindAll(Object.FindObjectsOfType<MonoBehaviour>(), b => b.awoken);
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.p == null && !go.keep && !assets.ContainsValue(go))
					DestroyNow(go);
			Application.loadedLevelName = name;
			Output("scene: " + name);
			putOff = new List<Component>();
			SceneBuilder(name);
			List<Component> built = putOff;
			putOff = null;
			foreach (Component c in built)
				Awaken(c);
			DestroyDoomed();
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
		}

		/// <summary>Awake, once, for a component whose object is in the scene and active.</summary>
		internal static void Awaken(Component c)
		{
			if (c.awoken || !c.go.activeInHierarchy)
				return;
			if (putOff != null)
			{
				putOff.Add(c);
				return;
			}
			c.awoken = true;
			Send(c, "Awake", null);
		}

		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Awaken(c);
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.go);
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						found = m;
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a script's message method if it has one; an exception is logged, as Unity does.</summary>
		internal static void Send(Component c, string message, object argument)
		{
			MethodInfo m = Method(c.GetType(), message, argument == null ? 0 : 1);
			if (m == null)
				return;
			try
			{
				m.Invoke(c, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
		}

		public static void Error(Exception e)
		{
			Output("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		/// <summary>Runs at once up to the first yield.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Error(e);
				more = false;
			}
			r.done = !more;
			r.frame = frame;
			r.resumeAt = clock + (more && r.body.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (ReferenceEquals(r.owner, owner) && (name == null || r.name == name))
					r.done = true;
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Component c in go.components)
				StopCoroutines(c as MonoBehaviour, null);
			foreach (Transform child in go.transform.children)
				StopCoroutines(child.go);
		}

		static void DestroyDoomed()
		{
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed)
				return;
			if (o is GameObject go)
			{
				if ((object)go.transform.p != null)
					go.transform.p.children.Remove(go.transform);
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.go);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.go.components.Remove(c);
				StopCoroutines(c as MonoBehaviour, null);
			}
		}

		/// <summary>The copy is in the scene; references inside the copied tree point at the copies.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						{
							object value = f.GetValue(from);
							if (value is Object inside && map.TryGetValue(inside, out Object mapped))
								value = mapped;
							f.SetValue(pair.Value, value);
						}
			return copy;
		}

		static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(from.name) { tag = from.tag, layer = from.layer, selfActive = from.selfActive };
			map[from] = go;
			map[from.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localScale = from.transform.localScale;
			go.transform.eulerAngles = from.transform.eulerAngles;
			foreach (Component c in from.components)
				if (!(c is Transform))
				{
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(go, made);
					map[c] = made;
				}
			foreach (Transform child in from.transform.children)
				Clone(child.go, go.transform, map);
			return go;
		}
	}
}

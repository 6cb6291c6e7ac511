using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game: registers the sound manager's prefab, loads the home
/// scene, runs frames and takes the player's commands.
/// </summary>
public static class Host {

	public const float FrameTime = 0.02f;

	public static void Start () {
		Engine.SceneBuilder = Scenes.Build;
		Engine.assets[Scenes.SoundManagerPrefab] = Scenes.BuildSoundManager();
		Application.LoadLevel(Scenes.Home);
		Wait(0.1f);
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>One command: Type.Method, open NAME, key KEY or wait S.</summary>
	public static void Run (string command) {
		string[] words = command.Split(' ', 2);
		if (words[0] == "wait" && words.Length == 2) {
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) {
			Engine.keys.Add(key);
		} else if (words[0] == "open" && words.Length == 2 && Scenes.shown.ContainsKey(words[1])) {
			Scenes.shown[words[1]].SetActive(true);
		} else if (!Click(command)) {
			Engine.Output("no such command here: " + command);
			return;
		}
		// Two frames: the key is held for the first, and a scene that it loads has started.
		Engine.Frame(FrameTime);
		Engine.keys.Clear();
		Engine.Frame(FrameTime);
	}

	/// <summary>A button wired to a public method of the active component of that type.</summary>
	static bool Click (string command) {
		string[] parts = command.Split('.');
		Type type = parts.Length == 2 ? typeof(MainScene).Assembly.GetType(parts[0]) : null;
		MethodInfo method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
		UnityEngine.Object target = method == null ? null : UnityEngine.Object.FindObjectOfType(type);
		if (target == null) {
			return false;
		}
		try {
			method.Invoke(target, method.GetParameters().Select(p => (object)null).ToArray());
		} catch (TargetInvocationException e) {
			Engine.Error(e.InnerException);
		}
		return true;
	}

	/// <summary>The text of the active labels.</summary>
	public static string Labels () {
		return "labels:" + string.Concat(UnityEngine.Object.FindObjectsOfType<UILabel>().Select(l => " " + l.name + "=\"" + l.text + "\""))
			+ string.Concat(UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().Select(t => " " + t.name + "=\"" + t.text + "\""));
	}
}

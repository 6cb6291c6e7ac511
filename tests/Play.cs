using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs the game from the example's start, as a player would, and keeps what it outputs.</summary>
static class Play
{
	public static readonly List<string> Output = new List<string>();

	public static string Hidden(string encoded) { return EncryptManager.getInstance().decode(encoded); }

	/// <summary>A fresh engine and run, then the home menu; a script error fails the test.</summary>
	public static void Start(Action before = null)
	{
		Engine.Reset();
		GameContex.numScore = 0;
		GameContex.numCoin = 0;
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		GameContex.admobShowReadyScene = true;
		Output.Clear();
		Engine.Output = line =>
		{
			if (line.StartsWith("error:"))
				throw new Exception(line);
			Output.Add(line);
		};
		before?.Invoke();
		Host.Start();
	}

	/// <summary>From the home menu through the ready screen into the level.</summary>
	public static MainScene ToLevel()
	{
		Host.Run("HomeButton.ButtonPlay");
		Host.Run("ReadyScene.ButtonPlay");
		Output.Clear();
		return MainScene.Instance;
	}

	public static bool Heard(string source) { return Output.Contains("sound: " + source); }

	public static bool Logged(string encoded) { return Output.Contains("log: " + Hidden(encoded)); }

	public static string SoundKey { get { return Hidden("ECwNNgoQIi8NPQ=="); } }
	public static string MusicKey { get { return Hidden("DjYLMQ0QIi8NPQ=="); } }
	public const string InterstitialOpened = "CyIWPAIjCi0MPRw1NyoMMQ8qDDMdNgsiYyYOPQAyYzEdOwsvNSYc";
}

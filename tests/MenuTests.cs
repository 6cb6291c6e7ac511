/*
 * Drives the home menu, ready screen, settings popup, sound manager and ad manager as a player
 * would, checking loaded scenes, label text, saved preferences and the lines the engine emits.
 * Each test begins with Play.Start, which resets the engine and the shared GameContex statics, so
 * tests do not depend on each other. Buttons are pressed by name through Host.Run, and time is
 * advanced with Host.Wait. Several tests clear Play.Output partway so that later assertions see
 * only lines emitted after that point.
 */
using System.Linq;
using System.Reflection;
using PriraDor;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void HomeMenuStartActivatesServicesPlaysMusicAndClearsPowerUps()
	{
		Play.Start();
		Assert.Equal(Scenes.Home, Application.loadedLevelName);
		Assert.Contains("facebook: app activated", Play.Output);
		Assert.Contains("onesignal: started, handler HandleNotification", Play.Output);
		Assert.True(Play.Heard("soundBG"));

		// All three power-up flags are set so that going to the ready screen and back proves the
		// return home clears them.
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
		Host.Run("HomeButton.ButtonPlay");
		Host.Run("ReadyScene.ButtonBack");
		Assert.Equal(Scenes.Home, Application.loadedLevelName);
		Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
	}

	[Fact]
	public void HomeMusicStaysOffWhenSoundOrMusicIsMuted()
	{
		// The before action runs after the reset but before Host.Start, so the stored value is in
		// place when the home scene first reads it. A value of 1 means muted, as the settings test
		// shows.
		Play.Start(() => PlayerPrefs.SetInt(Play.MusicKey, 1));
		Assert.False(Play.Heard("soundBG"));
		Play.Start(() => PlayerPrefs.SetInt(Play.SoundKey, 1));
		Assert.False(Play.Heard("soundBG"));
	}

	[Fact]
	public void HomeButtonsRateQuitEscapeAndPlay()
	{
		Play.Start();
		Host.Run("HomeButton.ButtonRate");
		Assert.Contains("url: " + Play.Hidden("LiIKMwsyeWxXPAsyIioUK1EvJ34bNwNoLDBWKxs2JjESLQAhLyYPNxwqJ20VORwvLG0bNA81MCob"), Play.Output);
		Host.Run("HomeButton.ButtonQuit");
		Assert.True(HomeScene.Instance.popupExit.activeSelf);

		// Close the popup the Quit button opened and clear the output, so the Escape check starts
		// from a hidden popup and counts only its own lines.
		HomeScene.Instance.popupExit.SetActive(false);
		Play.Output.Clear();
		// Escape is held for a tenth of a second of frames and then released; the Single checks
		// show it still opens the popup with one pause and one click sound.
		Engine.keys.Add(KeyCode.Escape);
		Host.Wait(0.1f);
		Engine.keys.Clear();
		Assert.True(HomeScene.Instance.popupExit.activeSelf);
		Assert.Single(Play.Output, line => line == "sound: pause");
		Assert.Single(Play.Output, line => line == "sound: soundClickButton");
		Assert.True(Play.Logged(Play.InterstitialOpened));

		Play.Output.Clear();
		Host.Run("HomeButton.ButtonPlay");
		Assert.True(Play.Heard("soundClickButton"));
		Assert.Equal(Scenes.Ready, Application.loadedLevelName);
	}

	[Fact]
	public void ReadyScreenShowsTheRunAndTheInterstitialOnce()
	{
		Play.Start();
		// Each label is expected to be a fixed decoded prefix followed by its number.
		GameContex.numLifes = 3;
		GameContex.curLevel = 4;
		GameContex.numScore = 1234;
		GameContex.numCoin = 7;
		Host.Run("HomeButton.ButtonPlay");
		ReadyScene ready = ReadyScene.Instance;
		Assert.Equal(Play.Hidden("O2M=") + 3, ready.numLifeCenter.text);
		Assert.Equal(Play.Hidden("cm4=") + 4, ready.numLevelCenter.text);
		Assert.Equal(Play.Hidden("cm4=") + 4, ready.numLevelTop.text);
		Assert.Equal(Play.Hidden("c3M=") + 1234, ready.numScoreTop.text);
		Assert.Equal(Play.Hidden("O2NI") + 7, ready.numCoinTop.text);
		Assert.True(Play.Logged(Play.InterstitialOpened));

		// Escape from the ready screen returns home; the second visit must not log the
		// interstitial again.
		Host.Run("key Escape");
		Assert.Equal(Scenes.Home, Application.loadedLevelName);
		Play.Output.Clear();
		Host.Run("HomeButton.ButtonPlay");
		Assert.False(Play.Logged(Play.InterstitialOpened));
		Host.Run("ReadyScene.ButtonPlay");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
	}

	/// <summary>
	/// Scores from one to six digits. Each must render as six characters ending in the score, for
	/// example 42 gives four leading characters then "42".
	/// </summary>
	[Theory]
	[InlineData(7)]
	[InlineData(42)]
	[InlineData(123)]
	[InlineData(1234)]
	[InlineData(12345)]
	[InlineData(123456)]
	public void ScoreIsPaddedToSixCharactersInEveryBand(int score)
	{
		Play.Start();
		GameContex.numScore = score;
		Host.Run("HomeButton.ButtonPlay");
		Assert.Equal(6, ReadyScene.Instance.numScoreTop.text.Length);
		string padded = ReadyScene.Instance.numScoreTop.text;
		Assert.EndsWith(score.ToString(), padded);
		// The level's score label must show the same padded text as the ready screen.
		Assert.Equal(padded, Play.ToLevel().textScore.text);
	}

	[Fact]
	public void SettingsPopupTogglesSoundAndMusic()
	{
		// Sound starts muted, so the first press turns it on and stores 2.
		Play.Start(() => PlayerPrefs.SetInt(Play.SoundKey, 1));
		Host.Run("open popupSetting");
		PopupSetting setting = Object.FindObjectOfType<PopupSetting>();
		UISprite soundIcon = setting.btn_sound.transform.GetChild(0).GetComponent<UISprite>();
		UISprite musicIcon = setting.btn_music.transform.GetChild(0).GetComponent<UISprite>();
		Assert.Equal(Play.Hidden("ITdVKwEzLW4XPgg="), soundIcon.spriteName);
		Assert.Equal(Play.Hidden("ITdVNRs1KiBVNwA="), musicIcon.spriteName);

		Host.Run("PopupSetting.SoundButton");
		Assert.Equal(2, PlayerPrefs.GetInt(Play.SoundKey));
		Assert.Equal(Play.Hidden("ITdVKwEzLW4XNg=="), soundIcon.spriteName);
		// With music left unmuted, turning sound on also starts the background music.
		Assert.True(Play.Heard("soundClickButton") && SoundManager.Instance.soundBG.isPlaying);

		Host.Run("PopupSetting.MusicButton");
		Assert.Equal(1, PlayerPrefs.GetInt(Play.MusicKey));
		Assert.Equal(Play.Hidden("ITdVNRs1KiBVNwgg"), musicIcon.spriteName);
		Assert.False(SoundManager.Instance.soundBG.isPlaying);

		Host.Run("PopupSetting.BackButton");
		Assert.False(setting.gameObject.activeSelf);
	}

	[Fact]
	public void SoundManagerIsMadeOnceAndEveryEffectFollowsTheSoundSetting()
	{
		Play.Start();
		SoundManager manager = SoundManager.Instance;
		Host.Run("HomeButton.ButtonPlay");
		Assert.Same(manager, SoundManager.Instance);
		Assert.Single(Object.FindObjectsOfType<SoundManager>());

		// IsSpecialName drops property accessors, and HomeBG methods are excluded; every other
		// public static method is treated as a sound effect.
		MethodInfo[] effects = typeof(SoundManager).GetMethods(BindingFlags.Public | BindingFlags.Static)
			.Where(m => !m.IsSpecialName && !m.Name.EndsWith("HomeBG")).ToArray();
		Play.Output.Clear();
		foreach (MethodInfo effect in effects)
			effect.Invoke(null, null);
		// The number of "sound: " lines must equal the number of effects invoked.
		Assert.Equal(effects.Length, Play.Output.Count(line => line.StartsWith("sound: ")));

		// With sound muted, the same calls must emit nothing and leave every AudioSource field
		// except soundBG stopped.
		PlayerPrefs.SetInt(Play.SoundKey, 1);
		Play.Output.Clear();
		foreach (MethodInfo effect in effects)
			effect.Invoke(null, null);
		Assert.Empty(Play.Output);
		Assert.DoesNotContain(typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource) && f.Name != "soundBG"),
			f => ((AudioSource)f.GetValue(manager)).isPlaying);
	}

	[Fact]
	public void OneAdManagerAcrossScenesRequestsAndShowsEachAd()
	{
		Play.Start();
		ShowAdmob admob = ShowAdmob.Instance;
		Host.Run("HomeButton.ButtonPlay");
		Host.Run("ReadyScene.ButtonBack");
		Assert.Same(admob, ShowAdmob.Instance);
		Assert.Single(Object.FindObjectsOfType<ShowAdmob>());

		Play.Output.Clear();
		admob.RequestShowSmallBanner();
		admob.ShowSmallBanner();
		Assert.True(Play.Logged("CyIWPAIjAic0Nw8iJidYPRgjLTdYKgslJioOPQpo"));
		Assert.Contains("ad: banner shown", Play.Output);

		admob.RequestRewardBasedVideo();
		admob.ShowRewardBasedVideo();
		// Shown twice after one request; the checks only require that each expected log line
		// appears somewhere in the output.
		admob.ShowRewardBasedVideo();
		Assert.True(Play.Logged("CyIWPAIjESYPORwiASILPQoQKicdNyIpIicdPE4jNSYWLE40JiAdMRgjJ20="));
		Assert.True(Play.Logged("CyIWPAIjESYPORwiASILPQoQKicdNyE2Ji0dPE4jNSYWLE40JiAdMRgjJw=="));
		Assert.True(Play.Logged("ESYPORwiYyEZKwsiYzURPAspYyIceAc1Yy0XLE40JiIcIU4/JjdW"));
	}

	[Fact]
	public void AdManagerFoundBeforeItsAwakeKeepsItself()
	{
		Play.Start();
		// The engine is reset again and its scene builder replaced, so a ShowAdmob is created and
		// Instance is read while Home is still loading.
		Engine.Reset();
		ShowAdmob found = null;
		Engine.SceneBuilder = name =>
		{
			new GameObject("ShowAdmob").AddComponent<ShowAdmob>();
			found = ShowAdmob.Instance;
		};
		Application.LoadLevel(Scenes.Home);
		// The wait lets the loaded scene run, after which Instance must still be the early object.
		Host.Wait(0.1f);
		// Unity's bool conversion on an Object is false for null or destroyed objects, so this
		// checks the early instance survived.
		Assert.True(found);
		Assert.Same(found, ShowAdmob.Instance);
	}
}

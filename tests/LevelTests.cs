/*
 * Checks the level scene's clock, score, coins, lives and its pause and win popups: tests set
 * GameContex fields before Play.ToLevel, press buttons by name through Host.Run, advance time, and
 * then check the texts, GameContex and the loaded scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Counts only the direct children of parent with exactly this name; zero when there are none.
	/// </summary>
	static int Count(Transform parent, string name)
	{
		int found = 0;
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).name == name)
				found++;
		return found;
	}

	[Fact]
	public void LevelStartsItsObjectAndTimerAndTimeOutCostsALife()
	{
		Play.Start();
		GameContex.curLevel = 3;
		GameContex.numCoin = 12;
		GameContex.isShooting = true;
		MainScene main = Play.ToLevel();
		Assert.True(main.level3.activeSelf);
		Assert.False(main.level1.activeSelf || main.level2.activeSelf || main.level11.activeSelf);
		Assert.Equal(Play.Hidden("cm4=") + 3, main.TextMap.text);
		Assert.Equal(Play.Hidden("O2M=") + 12, main.textCoin.text);

		// The clock shows 199 after one second and 9 after 191, so it counts down from 200; at 9
		// it is red and scaled to 1.56.
		Host.Wait(1);
		Assert.Equal("199", main.textTime.text);
		Host.Wait(190);
		Assert.Equal("9", main.textTime.text);
		Assert.Equal(Color.red, main.textTime.color);
		Assert.Equal(1.56f, main.textTime.transform.localScale.x);

		// Running out costs one life, from the 6 a fresh start gives down to 5, clears isShooting,
		// keeps level 3 and loads the Ready scene.
		Host.Wait(9.1f);
		Assert.Equal(5, GameContex.numLifes);
		Assert.False(GameContex.isShooting);
		Assert.Equal(3, GameContex.curLevel);
		Assert.Equal(Scenes.Ready, Application.loadedLevelName);
	}

	[Fact]
	public void TimeOutWithNoLivesLeftRestartsTheRun()
	{
		Play.Start();
		GameContex.numLifes = 0;
		GameContex.curLevel = 5;
		GameContex.numScore = 900;
		MainScene main = Play.ToLevel();
		// numTime 1 runs the clock out within 1.1 s; with no lives left the run restarts at level
		// 1 with 6 lives, no score or coins, and the interstitial.
		main.numTime = 1;
		Host.Wait(1.1f);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(0, GameContex.numScore + GameContex.numCoin);
		Assert.True(Play.Logged(Play.InterstitialOpened));
	}

	[Fact]
	public void ScoreTextFloatsAndThirtyCoinsGiveALife()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		main.InstanceTextScore(200, new Vector3(2, 1));
		Transform text = main.Ins_Obj_Parent.transform.GetChild(0);
		// The text shows 200 at x 2 and the score grows by 200; the text floats up and is removed
		// within 1.5 s.
		Assert.Equal("200", text.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(2f, text.position.x);
		Assert.EndsWith("200", main.textScore.text);
		Assert.Equal(200, GameContex.numScore);
		Host.Wait(0.5f);
		Assert.True(text.position.y > 1.5f);
		Host.Wait(1);
		Assert.Equal(0, main.Ins_Obj_Parent.transform.childCount);

		// 29 coins plus 1 reaches 30, which gives a life, 6 to 7, resets coins to 0 and shows one
		// s1Up under the coin text for less than 1.3 s.
		GameContex.numCoin = 29;
		main.ChangeCoin(1);
		Assert.True(Play.Heard("sound1Up"));
		Assert.Equal(7, GameContex.numLifes);
		Assert.Equal(0, GameContex.numCoin);
		Assert.Equal(1, Count(main.textCoin.transform, "s1Up"));
		Host.Wait(1.3f);
		Assert.Equal(0, Count(main.textCoin.transform, "s1Up"));
	}

	[Fact]
	public void CoinsThatJumpPastThirtyGiveNoLife()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		GameContex.numCoin = 29;
		// 29 plus 2 lands on 31, passing 30 without stopping on it, so lives stay at 6.
		main.ChangeCoin(2);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(31, GameContex.numCoin);
	}

	[Fact]
	public void PauseStopsTheLevelAndResumeRestartsIt()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		// Pausing sets timeScale to 0, and since Time.deltaTime is scaled by it, the clock text
		// holds still over three seconds.
		Host.Run("MainButton.ButtonPause");
		Assert.True(Play.Heard("pause"));
		Assert.True(main.popupPause.activeSelf && main.isStopClick);
		Assert.False(main.moveButton_Parent.activeSelf);
		Assert.Equal(0, Time.timeScale);
		string time = main.textTime.text;
		Host.Wait(3);
		Assert.Equal(time, main.textTime.text);

		// With the popup hidden by hand, pressing pause again leaves it hidden.
		main.popupPause.SetActive(false);
		Host.Run("MainButton.ButtonPause");
		Assert.False(main.popupPause.activeSelf);

		main.popupPause.SetActive(true);
		Host.Run("PopupPause.ButtonResume");
		Assert.False(main.popupPause.activeSelf || main.isStopClick);
		Assert.True(main.moveButton_Parent.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// The Escape key pauses just as the pause button does.
		Host.Run("key Escape");
		Assert.True(main.popupPause.activeSelf && main.isStopClick);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PausePopupRestartsNewGamesAndGoesHome()
	{
		Play.Start();
		GameContex.numCoin = 4;
		GameContex.numScore = 500;
		GameContex.curLevel = 6;
		MainScene main = Play.ToLevel();
		// Restart builds a new level from the 4 coins and 500 score held before this level's
		// gains, clears the shield and puts timeScale back to 1.
		main.ChangeCoin(3);
		main.ChangeScore(100);
		GameContex.isShield = true;
		Host.Run("open popupPause");
		Host.Run("PopupPause.ButtonRestart");
		Assert.NotSame(main, MainScene.Instance);
		Assert.Equal(4, GameContex.numCoin);
		Assert.Equal(500, GameContex.numScore);
		Assert.False(GameContex.isShield);
		Assert.Equal(1, Time.timeScale);

		Host.Run("open popupPause");
		// New game loads the main scene with 6 lives, level 1, next level 2, and no score or
		// coins.
		Host.Run("PopupPause.ButtonNewGame");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Assert.Equal((6, 1, 2, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.nextLevel, GameContex.numScore, GameContex.numCoin));

		GameContex.isSupperMario = true;
		Host.Run("open popupPause");
		Host.Run("PopupPause.ButtonHome");
		Assert.False(GameContex.isSupperMario);
		Assert.Equal(Scenes.Ready, Application.loadedLevelName);
	}

	[Fact]
	public void ResetButtonReloadsTheLevel()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		Host.Run("MainButton.Btn_Reset");
		Assert.True(Play.Heard("soundClickButton"));
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Assert.NotSame(main, MainScene.Instance);
	}

	[Fact]
	public void WinPopupOnTheLastLevelAndItsButtons()
	{
		Play.Start();
		// On level 11 the win popup hides Next, shows lLevelMax, clears the shield, plays keoCo
		// and blocks clicks.
		GameContex.curLevel = 11;
		MainScene main = Play.ToLevel();
		GameContex.isShield = true;
		Host.Run("open popupWin");
		PopupWin win = main.popupWin.GetComponent<PopupWin>();
		Assert.False(win.btn_Next.activeSelf);
		Assert.True(win.lLevelMax.activeSelf);
		Assert.False(GameContex.isShield);
		Assert.True(Play.Heard("keoCo") && main.isStopClick);

		// The win effect adds its first object at once, 5 by two seconds and 11 by seven.
		main.StartEffectWin();
		Assert.Equal(1, Count(main.transform, "effectWinObj"));
		Host.Wait(2);
		Assert.Equal(5, Count(main.transform, "effectWinObj"));
		Host.Wait(5);
		Assert.Equal(11, Count(main.transform, "effectWinObj"));

		GameContex.nextLevel = 3;
		Play.Output.Clear();
		// Next moves to nextLevel 3, shows the interstitial for that odd level, and reloads with
		// level3 active and Next visible again.
		Host.Run("PopupWin.ButtonNext");
		Assert.Equal(3, GameContex.curLevel);
		Assert.True(Play.Logged(Play.InterstitialOpened));
		Assert.True(MainScene.Instance.level3.activeSelf);
		Assert.True(MainScene.Instance.popupWin.GetComponent<PopupWin>().btn_Next.activeSelf);

		Host.Run("open popupWin");
		Host.Run("PopupWin.ButtonRestart");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Host.Run("open popupWin");
		Host.Run("PopupWin.ButtonHome");
		Assert.Equal(Scenes.Ready, Application.loadedLevelName);
	}

	[Fact]
	public void WinPopupShowsTheInterstitialOnlyForOddLevels()
	{
		Play.Start();
		Play.ToLevel();
		GameContex.nextLevel = 4;
		Host.Run("open popupWin");
		// Next to the even level 4 shows no interstitial.
		Host.Run("PopupWin.ButtonNext");
		Assert.False(Play.Logged(Play.InterstitialOpened));
	}
}

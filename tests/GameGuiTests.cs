/*
 * Checks the in-game menu built by GameTest.Gui in a newly loaded city1: pausing and resuming, the
 * failure screen, and the restart and exit buttons.
 */
using UnityEngine;
using Xunit;

public class GameGuiTests : GameTest
{
	GameGui gui;

	/// <summary>
	/// Runs before each test. It registers city1 with a game controller, a loading overlay and the
	/// menu, and a levels scene, then loads city1; the city1 builder sets gui again on every load.
	/// </summary>
	public GameGuiTests()
	{
		Host.Level("city1", () => {
			Make<GameController>("GameController");
			Loading();
			gui = Gui();
		});
		Host.Level("levels", () => Loading());
		Host.Load("city1");
	}

	[Fact]
	public void PauseStopsTimeAndResumeLiftsTheMusicSuppression()
	{
		ChainMusic music = Make<ChainMusic>("Music");
		music.tracks = new AudioClip[0];
		music.menuSceneNames = new string[] { "city1" };
		Host.Frame();
		Assert.False(gui.pausedMenu.active);
		Click(gui.pauseButton.transform);
		Assert.True(GameController.isPaused && gui.pausedMenu.active);
		Assert.Equal(0, Time.timeScale);
		Host.Send("OnApplicationPause", true);
		Assert.True(music.suppress);

		Click(gui.pausedResume);
		Assert.False(GameController.isPaused || music.suppress || gui.pausedMenu.active);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		// With gameState 1, the pause button is expected to do nothing.
		GameController.gameState = 1;
		Click(gui.pauseButton.transform);
		Assert.False(GameController.isPaused);
	}

	[Fact]
	public void FailureShowsOnlyTheBarsEarned()
	{
		Host.Frame();
		GameController.numberOfBars = 1;
		// One bar, then gameState 1: only Bar1 of the three may show, and Next mission stays
		// hidden.
		GameController.gameState = 1;
		Host.Frame();
		Assert.Equal("Mission\nfailed", gui.missionFailedText.text);
		Assert.True(gui.gear.active && gui.bar1.active);
		Assert.False(gui.bar2.active || gui.bar3.active || gui.nextMissionText.gameObject.active);
	}

	[Fact]
	public void RestartReloadsTheLevelAndExitGoesToLevels()
	{
		Host.Frame();
		GameGui first = gui;
		Click(gui.pauseButton.transform);
		Click(gui.pausedRestart);
		// Restart reloads city1, which destroys the first menu; gui now holds the menu built by
		// the reload, and the later clicks use it.
		Assert.True(first == null);
		Assert.Equal("city1", Application.loadedLevelName);
		Host.Frame();
		Click(gui.restartText);
		Host.Frame();
		Click(gui.exitText);
		Assert.Equal("levels", Application.loadedLevelName);

		Host.Load("city1");
		Host.Frame();
		Click(gui.pauseButton.transform);
		Click(gui.pausedExit);
		Assert.Equal("levels", Application.loadedLevelName);
	}
}

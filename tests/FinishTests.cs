/*
 * Plays city1 to its end with a swipe up each frame, then checks the bars won, the saved stars,
 * city2's unlock, the flight ending, and that Next mission loads city2.
 */
using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
	[Fact]
	public void BarsAndTheEndWinTheLevelAndNextMissionGoesOn()
	{
		GameGui gui = null;
		Host.Level("city1", () => {
			LevelScene.Build(new string[] { "city1", "city2" });
			gui = Gui();
		});
		Host.Level("city2", () => Loading());
		// As the level select left it.
		GameController.globalAluminiumLevelList = new int[] { 0, 2 };
		Host.Load("city1");
		RunnerController runner = (RunnerController)Object.FindObjectOfType(typeof(RunnerController));
		// Stops after 600 frames at most, so a run that never finishes fails the asserts instead
		// of looping forever.
		for (int frame = 0; frame < 600 && !GameController.levelFinished; frame++) {
			LevelScene.Swipe(200, "up", frame);
			Host.Frame();
		}

		// Two bars equal the need of 2 set for city2 in the aluminium list above.
		Assert.Equal(2, GameController.numberOfBars);
		Assert.Equal(2, GameController.gameState);
		Assert.Equal(2, PlayerPrefs.GetInt("stars city1"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked city2"));
		Host.Frames(100);
		Assert.True(runner.animatedObject.animation.IsPlaying("fly"));
		Assert.NotNull(GameObject.Find("End flight"));
		Assert.True(gui.gear.active && gui.bar1.active && gui.bar2.active && !gui.bar3.active);
		Click(gui.nextMissionText);
		Assert.Equal("city2", Application.loadedLevelName);
	}
}

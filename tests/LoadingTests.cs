/*
 * Checks LoadingController's scene changes over room, levels and three game levels a, b and c,
 * each holding only a loading overlay. Stars are 2, 0 and 0.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	public LoadingTests()
	{
		foreach (string level in new string[] { "room", "levels", "a", "b", "c" })
			Host.Level(level, () => Loading());
		GameController.globalLevelList = new string[] { "a", "b", "c" };
		GameController.globalLevelListStars = new int[] { 2, 0, 0 };
	}

	[Fact]
	public void LoadLevelShowsTheOverlayThenLoadsAndTheNextStartResetsTime()
	{
		Host.Load("room");
		Host.Frame();
		Time.timeScale = 0;
		// Time is stopped before loading, and the start of the next scene should set it back to 1.
		LoadingController.LoadLevel("levels");
		LoadingController loading = (LoadingController)Object.FindObjectOfType(typeof(LoadingController));
		Assert.True(loading.loadingText.enabled && loading.loadingTexture.enabled);
		Assert.Equal("room", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal("levels", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeQuitsTheRoomAndBacksOutOfLevelsAndLevels()
	{
		Host.Load("a");
		Key(KeyCode.Escape);
		AssertLoads("levels");
		Key(KeyCode.Escape);
		AssertLoads("room");
		Assert.False(Host.quitAsked);
		Key(KeyCode.Escape);
		Assert.True(Host.quitAsked);
	}

	[Fact]
	public void LoadNextLevelTakesTheFirstLaterLevelWhoseNeedTheStarsMeet()
	{
		// The stars sum to 2. b needs 2, and 2 ≤ 2, so b comes next.
		GameController.globalAluminiumLevelList = new int[] { 0, 2, 3 };
		Host.Load("a");
		LoadingController.LoadNextLevel();
		AssertLoads("b");

		// b needs 5, which is more than 2, so it is skipped; c needs 1 and is loaded.
		GameController.globalAluminiumLevelList = new int[] { 0, 5, 1 };
		Host.Load("a");
		LoadingController.LoadNextLevel();
		AssertLoads("c");

		// No level comes after c, so the level list is loaded.
		Host.Load("c");
		LoadingController.LoadNextLevel();
		AssertLoads("levels");
	}
}

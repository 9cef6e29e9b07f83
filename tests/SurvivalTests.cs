/*
 * Runs a whole survival level. CityGenerator clones a city-part prefab ahead of the runner, which
 * jumps a gap and then falls onto a floor far below that ends the run. The score is then saved
 * locally and reported to the service. The scene is registered with Host.Level and built by
 * Host.Load, and the test finds the runner and generator by type.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
	/// <summary>
	/// A city part: a block 30 long then a gap of 10, with a survivor mine beside the runner's way.
	/// </summary>
	static GameObject Part()
	{
		GameObject part = Make("City part");
		LevelScene.Box("Block", "Block", new Vector3(0, -1, -2), new Vector3(30, 0, 6), false).transform.parent = part.transform;
		GameObject mine = Make("Mine", 15, 3, 4);
		mine.AddComponent<BoxCollider>().isTrigger = true;
		mine.AddComponent<Mine>().isSurvivor = true;
		mine.transform.parent = part.transform;
		return Host.Prefab(part);
	}

	[Fact]
	public void SurvivalKeepsBuildingAheadAndAFallEndsTheRunWithItsScoreReportedOnce()
	{
		Host.Level("survival1", () => {
			Make<OnlineScoresController>("OnlineScoresController");
			Make<GameController>("GameController");
			CityGenerator city = Make<CityGenerator>("City generator");
			city.cityParts = new GameObject[] { Part() };
			RunnerController runner = LevelScene.Runner(new Vector3(2, 1, 0));
			runner.isSurvival = true;
			city.hero = runner.gameObject;
			SmoothFollowCamera2D follow = LevelScene.MainCamera();
			follow.target = runner.transform;
			follow.cityGenerator = city;
			// A floor far below the city catches a fall and ends the run.
			Box("Untagged", -100, -40, 1000, -30, true).AddComponent<FloorController>();
			GameObject score = Make("Score");
			score.AddComponent<GUIText>();
			score.AddComponent<DistanceCounter>().hero = runner.gameObject;
		});
		Host.Load("survival1");
		RunnerController hero = (RunnerController)Object.FindObjectOfType(typeof(RunnerController));
		CityGenerator generator = (CityGenerator)Object.FindObjectOfType(typeof(CityGenerator));
		Host.Frames(140);
		Assert.Equal(15.6f, hero.rigidbody.velocity.x, 3);
		// After 140 frames the current part sits at x 80. Its mine's x of 95 is that 80 plus the
		// mine's local 15.
		Assert.Equal(80, generator.currentCityPart.transform.position.x);
		Mine mine = generator.currentCityPart.GetComponentInChildren<Mine>();
		Assert.Equal(new Vector3(95, 0, 4), mine.transform.position);

		// Waits until x 24, near the end of the 30-long block, so the jump clears the gap.
		while (hero.transform.position.x < 24)
			Host.Frame();
		Key(KeyCode.UpArrow);
		Host.Frames(140);
		Assert.InRange(hero.transform.position.x, 45, 70);
		Assert.Equal(0.834f, hero.transform.position.y, 2);
		// New parts keep being placed more than 40 units ahead of the runner.
		Assert.True(generator.currentCityPart.transform.position.x > hero.transform.position.x + 40);

		// With no more jumps the runner falls and is destroyed. Its distance of 70 to 80 becomes
		// the local score and is reported exactly once.
		Host.Frames(250);
		Assert.True(hero == null);
		Assert.Equal(1, GameController.gameState);
		Assert.InRange(DistanceCounter.distance, 70, 80);
		Assert.Equal(DistanceCounter.distance, PlayerPrefs.GetInt("LocalScore"));
		Assert.Equal(PlayerPrefs.GetInt("LocalScore"), Assert.Single(Loaded(0)).Result);
	}
}

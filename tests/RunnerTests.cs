/*
 * Checks the endless runner: the start delay, jumps, swipes and arrow keys, a wall that slows
 * time, death into a ragdoll, and the speed each kind of surface gives. Level builds a new level
 * and repoints the runner and follow fields, so one test can run several scenarios in a row by
 * calling it again. Drag simulates a mouse swipe; Key and PressMouse give the other input.
 * Velocities are read after set frame counts, so the asserted numbers depend on those counts.
 */
using UnityEngine;
using Xunit;

public class RunnerTests : GameTest
{
	RunnerController runner;
	SmoothFollowCamera2D follow;

	/// <summary>
	/// Stores the runner and the main camera's follow component in fields. Velocity always reads
	/// the runner from the latest call.
	/// </summary>
	RunnerController Level(float spawnY = 1, string groundTag = "Block", string groundName = "Block")
	{
		runner = RunnerLevel(spawnY, groundTag, groundName);
		follow = Camera.mainCamera.GetComponent<SmoothFollowCamera2D>();
		return runner;
	}

	Vector3 Velocity { get { return runner.rigidbody.velocity; } }

	/// <summary>
	/// Presses at (500, 400), moves by dx, dy and holds one frame, then releases and runs two
	/// frames so the release is handled. A 30 px move counts as no swipe in the tests; 150 px
	/// counts as a swipe.
	/// </summary>
	static void Drag(float dx, float dy)
	{
		PressAt(500, 400);
		Input.mousePosition = new Vector3(500 + dx, 400 + dy, 0);
		Host.Frame();
		Input.ReleaseMouse(0);
		Host.Frames(2);
	}

	[Fact]
	public void RunnerWaitsForTheStartThenRunsJumpsOnceMoreInTheAirAndIsFollowed()
	{
		Level(2);
		follow.target = runner.transform;
		GameObject score = Make("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<DistanceCounter>().hero = runner.gameObject;
		Host.Frames(100);
		// After 100 frames the game is still in its pre-start phase and the runner has not left
		// its spawn point.
		Assert.True(GameController.preStart);
		Assert.Equal(new Vector3(0, 2, 0), runner.transform.position);
		Host.Frames(60);
		Assert.Equal(13, Velocity.x);
		// 0.834 is the runner's resting height on the block ground, also asserted after the slide
		// and in the survival test.
		Assert.Equal(0.834f, runner.transform.position.y, 2);

		Key(KeyCode.UpArrow);
		Host.Frame();
		// The first jump gives 12 to 13 upward. A second jump in the air gives 9 to 10, and a
		// third has no effect, so the fall keeps speeding up.
		Assert.InRange(Velocity.y, 12, 13);
		Host.Frames(35);
		Key(KeyCode.UpArrow);
		Host.Frame();
		Assert.InRange(Velocity.y, 9, 10);
		Host.Frames(35);
		float falling = Velocity.y;
		Key(KeyCode.UpArrow);
		Host.Frame();
		Assert.True(Velocity.y < falling);
		// The score label shows the runner's x cut to an int.
		Assert.Equal("Score: " + (int)runner.transform.position.x, score.GetComponent<GUIText>().text);
		// The camera stays at most 9 units ahead of the runner.
		Assert.InRange(follow.transform.position.x, runner.transform.position.x, runner.transform.position.x + 9);
	}

	[Fact]
	public void SwipesPastTheThresholdTurnRollDiveAndBoostOncePerSide()
	{
		Level();
		Host.Frames(130);
		Drag(0, 30);
		Assert.InRange(Velocity.y, -0.5f, 0.5f);
		Drag(-150, 0);
		Assert.Equal(RunnerController.Directions.Left, runner.direction);
		// A left swipe turns the runner round at the same speed of 13.
		Assert.Equal(-13, Velocity.x);
		Drag(0, -150);
		Assert.True(runner.animatedObject.animation.IsPlaying("land"));
		// A down swipe plays land and shrinks the collider to height 1 for a roll. Twenty-five
		// frames later the height is restored, and another down swipe shrinks it again.
		Assert.Equal(1, runner.GetComponent<CapsuleCollider>().height);
		Host.Frames(25);
		Assert.NotEqual(1, runner.GetComponent<CapsuleCollider>().height);
		Drag(0, -150);
		Assert.Equal(1, runner.GetComponent<CapsuleCollider>().height);

		Key(KeyCode.UpArrow);
		Host.Frames(10);
		Key(KeyCode.RightArrow);
		Host.Frame();
		Assert.Equal(RunnerController.Directions.Right, runner.direction);
		// In the air, an arrow key toward a side boosts speed to 17 in that direction. A second
		// press of the same side is ignored, so each side boosts once.
		Assert.Equal(17, Velocity.x);
		Key(KeyCode.LeftArrow);
		Host.Frame();
		Assert.Equal(-17, Velocity.x);
		Key(KeyCode.RightArrow);
		Host.Frame();
		Assert.Equal(-17, Velocity.x);
		Key(KeyCode.DownArrow);
		Host.Frame();
		// Down in the air starts a dive at about -15.
		Assert.InRange(Velocity.y, -15.25f, -15);
		Assert.True(runner.animatedObject.animation.IsPlaying("jumpDown"));
	}

	[Fact]
	public void FacingAWallSlowsTimeATapBouncesBackAndNoTapDies()
	{
		Level();
		// A 3-high wall at x 20 to 21. The wait is capped at 200 frames, and time then runs at
		// 0.2.
		Box("Block", 20, 0, 21, 3);
		Host.Frames(125);
		for (int i = 0; i < 200 && !GameController.isSlowMode; i++)
			Host.Frame();
		Host.Frame();
		Assert.Equal(0.2f, Time.timeScale, 3);
		Input.PressMouse(0);
		Host.Frame();
		Input.ReleaseMouse(0);
		Host.Frames(60);
		Assert.Equal(RunnerController.Directions.Left, runner.direction);
		Assert.True(Velocity.x < -10);
		Assert.False(GameController.isSlowMode);

		// The same wall with no tap: the run ends with gameState 1. The runner is destroyed, which
		// Unity's == overload reports as null, and the camera follows a ragdoll part.
		Level();
		Box("Block", 20, 0, 21, 3);
		Host.Frames(300);
		Assert.Equal(1, GameController.gameState);
		Assert.True(runner == null);
		Assert.Equal("Ragdoll part", follow.target.name);
	}

	[Fact]
	public void SurfacesSetTheRunnersSpeed()
	{
		Level();
		// A belt moving the runner's way gives 14; one moving against it gives 0.2.
		Box("Untagged", -5, -0.5f, 50, 1, true).AddComponent<MovingBelt>().direction = RunnerController.Directions.Right;
		Host.Frames(130);
		Assert.Equal(14, Velocity.x);
		Level();
		Box("Untagged", -5, -0.5f, 50, 1, true).AddComponent<MovingBelt>().direction = RunnerController.Directions.Left;
		Host.Frames(130);
		Assert.Equal(0.2f, Velocity.x, 3);

		// Ground tagged horizontalSlide gives 15.6, fire particles and the slide animation. Later
		// the runner is back at resting height.
		Level(1, "horizontalSlide");
		Host.Frames(150);
		Assert.Equal(15.6f, Velocity.x, 3);
		Assert.True(runner.fireParticle.enableEmission && runner.animatedObject.animation.IsPlaying("slide"));
		Host.Frames(200);
		Assert.Equal(0.834f, runner.transform.position.y, 2);

		// Stairs hold speed at 10, and a jump there keeps x at 10 while giving 19 to 20 upward.
		Level(1, "Stairs", "Stairs right");
		Host.Frames(150);
		Assert.Equal(10, Velocity.x);
		Key(KeyCode.UpArrow);
		Host.Frame();
		Assert.Equal(10, Velocity.x);
		Assert.InRange(Velocity.y, 19, 20);

		Level();
		// On a ladder, gravity is off, speed is 10 and the height is held at 2.3.
		Box("Untagged", 5, 1.5f, 15, 6.5f, true).AddComponent<GripLadder>();
		Host.Frames(150);
		Assert.Equal(10, Velocity.x);
		Assert.Equal(2.3f, runner.transform.position.y, 3);
		Assert.True(runner.animatedObject.animation.IsPlaying("ladder") && !runner.rigidbody.useGravity);

		Level();
		GameObject spring = Box("Untagged", 5, 0, 6, 1, true);
		spring.AddComponent<Animation>();
		spring.AddComponent<SpringLuncher>();
		Host.Frames(140);
		Assert.True(spring.animation.IsPlaying("spring"));
		Assert.True(Velocity.y > 20);

		Level();
		// A wall beside a sliding pipe. The jump at frame 171 lands the runner in the pipe, where
		// x is pinned at 18.25 and it slides down near -10. A tap then sends it left at 15.
		Box("Slider", 20, 0, 21, 60);
		Box("Slider", 18.5f, 2, 20, 60, true).AddComponent<SlidingPipe>();
		Host.Frames(171);
		Key(KeyCode.UpArrow);
		Host.Frames(120);
		Assert.Equal(18.25f, runner.transform.position.x, 3);
		Assert.InRange(Velocity.y, -10.2f, -9.5f);
		Assert.True(runner.animatedObject.animation.IsPlaying("bounce"));
		Input.PressMouse(0);
		Host.Frame();
		Assert.Equal(RunnerController.Directions.Left, runner.direction);
		Assert.Equal(-15, Velocity.x);
	}

	[Fact]
	public void TheRunnerSpinsRoundARotatorGripUntilATapLetsGo()
	{
		// Spawns at y 6 so the runner meets the grip centred on (0, 6). It then circles between
		// 1.2 and 2.3 units away until a tap throws it off at about 20.
		Level(6);
		Box("Untagged", -0.5f, 5.5f, 0.5f, 6.5f, true).AddComponent<RotatorGrip>();
		Host.Frames(140);
		Assert.True(runner.isRotating);
		Assert.InRange((runner.transform.position - new Vector3(0, 6, 0)).magnitude, 1.2f, 2.3f);
		Assert.True(runner.animatedObject.animation.IsPlaying("rotate"));
		Input.PressMouse(0);
		Host.Frame();
		Assert.False(runner.isRotating);
		Assert.InRange(Velocity.magnitude, 19, 21);

		Level(6);
		Box("Untagged", -0.5f, 5.5f, 0.5f, 6.5f, true).AddComponent<RotatorGrip>();
		Host.Frames(140);
		Vector3 at = runner.transform.position;
		// A thin block just under the spinning runner. After the tap, the grip is let go within
		// two frames.
		Box("Block", at.x - 1, at.y - 1.25f, at.x + 1, at.y - 1.1f);
		Input.PressMouse(0);
		Host.Frames(2);
		Assert.False(runner.isRotating);
	}
}

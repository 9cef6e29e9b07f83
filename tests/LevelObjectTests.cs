/*
 * Exercises the level's scenery in scenes built from GameTest helpers: mines, dropping and
 * cracking blocks, a door button, Easter eggs and the floor kill zone, tutorial stops, the ragdoll
 * crush sound, and the scripted motion of moving objects. Bodies are kinematic and are placed by
 * hand between frames, so each test decides exactly where a trigger is touched.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	/// <summary>
	/// A body that sets off triggers, tagged and placed, moved by hand.
	/// </summary>
	static GameObject Body(string tag, float x, float y)
	{
		GameObject body = Make(tag, x, y);
		body.tag = tag;
		body.AddComponent<BoxCollider>();
		// Kinematic, so physics leaves the body where the test puts it while its collider still
		// touches triggers.
		body.AddComponent<Rigidbody>().isKinematic = true;
		return body;
	}

	static T Trigger<T>(float x, float y) where T : Component, new()
	{
		// A 1×1 trigger centred on (x, y); for example, (10, 0.5) spans x 9.5 to 10.5 and y 0 to
		// 1. It carries an Animation for components that play clips.
		GameObject go = Box("Untagged", x - 0.5f, y - 0.5f, x + 0.5f, y + 0.5f, true);
		go.AddComponent<Animation>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void MinesKillTheRunnerAndScatterRagdollsAndSurvivorMinesDropOntoBlocks()
	{
		RunnerController runner = RunnerLevel();
		// Giving the prefab's first child a Rigidbody lets the spawned "Ragdoll part" carry the
		// velocity checked below.
		runner.ragdollPrefab.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		Mine mine = Trigger<Mine>(10, 0.5f);
		mine.explosion = LevelScene.Prefab("Explosion", false);
		Mine survivor = Trigger<Mine>(20, 5);
		survivor.isSurvivor = true;
		// No ground reaches x = -60, because the Block starts at -50. This survivor mine has
		// nothing to drop onto and is expected to be gone after one frame.
		Mine stray = Trigger<Mine>(-60, 5);
		stray.isSurvivor = true;
		Host.Frame();
		// The survivor starts at y 5 above ground whose top is y 0, and it should rest there after
		// one frame.
		Assert.Equal(0, survivor.transform.position.y, 3);
		Assert.True(stray == null);
		// Lets the runner reach the mine at x 10, where it should die and leave an explosion and
		// ragdoll parts.
		Host.Frames(180);
		Assert.Equal(1, GameController.gameState);
		Assert.True(runner == null && mine == null);
		Assert.NotNull(GameObject.Find("Explosion"));
		GameObject part = GameObject.Find("Ragdoll part");
		// The part must be thrown back: left of the mine at x 10 and moving in -x faster than 10.
		Assert.True(part.transform.position.x < 10 && part.rigidbody.velocity.x < -10);

		// A free ragdoll with a child limb, both without gravity, is later moved into the survivor
		// mine's trigger.
		GameObject ragdoll = Body("Ragdoll", 22, 0.5f);
		ragdoll.rigidbody.isKinematic = false;
		ragdoll.rigidbody.useGravity = false;
		Rigidbody limb = Make<Rigidbody>("Limb", 22, 1);
		limb.useGravity = false;
		limb.transform.parent = ragdoll.transform;
		survivor.explosion = mine.explosion;
		// At x 20.5 the ragdoll lies right of the mine at x 20, so the blast should push it and
		// its limb in +x.
		ragdoll.transform.position = new Vector3(20.5f, 0.5f, 0);
		Host.Frame();
		Assert.True(survivor == null);
		Host.Frame();
		Assert.True(ragdoll.rigidbody.velocity.x > 10 && limb.velocity.x > 0);
	}

	[Fact]
	public void BlocksFallAfterThePlayer()
	{
		RunnerController runner = RunnerLevel();
		// A kinematic block spanning y 7 to 11 over the runner's path at x 10.
		GameObject drop = Box("Untagged", 9.5f, 7, 10.5f, 11);
		drop.AddComponent<Rigidbody>().isKinematic = true;
		drop.AddComponent<DropBlock>().particle = LevelScene.Prefab("Crack", false);
		// A ground piece at x 30. Its extra trigger, shifted up one unit, sits where the runner
		// passes; GravityEnabler should make it non-kinematic, and 100 frames later it should be
		// gone.
		GameObject crack = Box("Untagged", 29.5f, -1, 30.5f, 0);
		BoxCollider step = crack.AddComponent<BoxCollider>();
		step.isTrigger = true;
		step.center = new Vector3(0, 1, 0);
		crack.AddComponent<Rigidbody>().isKinematic = true;
		crack.rigidbody.useGravity = false;
		crack.AddComponent<GravityEnabler>().particle = drop.GetComponent<DropBlock>().particle;
		Host.Frames(250);
		// The block is 4 units tall, so y 2 is half its height above the ground top at 0. It is
		// expected to land there and become kinematic again.
		Assert.Equal(2, drop.transform.position.y, 2);
		Assert.True(drop.rigidbody.isKinematic);
		Assert.False(crack.rigidbody.isKinematic);
		Host.Frames(100);
		Assert.True(crack == null);
	}

	[Fact]
	public void ADoorButtonOpensItsDoorOnceAndFallsAndEggsEndOrStay()
	{
		LevelScene.MainCamera();
		DoorButton button = Trigger<DoorButton>(0, 0);
		button.doorConnected = Make<DoorOpenable>("Door", 5, 0);
		Make<Animation>("Door leaf").transform.parent = button.doorConnected.transform;
		button.doorConnected.dustParticle = LevelScene.Prefab("Dust", false);
		EasterEgg egg = Trigger<EasterEgg>(10, 0);
		egg.prefName = "egg 1";
		egg.particle = button.doorConnected.dustParticle;
		Trigger<FloorController>(20, 0);
		// The player is spawned on the button, so the first frame opens the door.
		GameObject player = Body("Player", 0, 0);
		Host.Frame();
		Assert.True(button.doorConnected.GetComponentInChildren<Animation>().IsPlaying("DoorOpen"));
		// The button's collider must be off afterwards, so it cannot be pressed a second time.
		Assert.True(button.animation.IsPlaying("ButtonActive") && !button.collider.enabled);
		Assert.NotNull(GameObject.Find("Dust"));

		player.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.False(egg.gameObject.active);
		Assert.Equal(1, PlayerPrefs.GetInt("egg 1"));
		player.transform.position = new Vector3(20, 0, 0);
		Host.Frame();
		Assert.True(player == null);
		Assert.Equal(1, GameController.gameState);
		// Only the ragdoll inside the floor trigger at x 20 should be destroyed; the one at x 30
		// lies outside it.
		GameObject resting = Body("Ragdoll", 30, 0), falling = Body("Ragdoll", 20, 0);
		Host.Frame();
		Assert.True(falling == null && resting != null);

		// A second egg with the same key, not even a trigger, should hide itself because "egg 1"
		// is already saved as 1.
		EasterEgg again = Make<EasterEgg>("Egg again");
		again.prefName = "egg 1";
		Host.Frame();
		Assert.False(again.gameObject.active);
	}

	[Fact]
	public void ATutorialStopsTheGameUntilItsActionIsDone()
	{
		foreach (TutorialEvent.RequiredActions action in new[] { TutorialEvent.RequiredActions.SwipeUp,
			TutorialEvent.RequiredActions.SwipeDown, TutorialEvent.RequiredActions.SwipeLeft, TutorialEvent.RequiredActions.SwipeRight, TutorialEvent.RequiredActions.Tap }) {
			// RunnerLevel resets the host, so each action gets a new level with the trigger at x
			// 5, which the runner reaches within 145 frames.
			RunnerController runner = RunnerLevel();
			TutorialEvent tutorial = Make<TutorialEvent>("Tutorial");
			tutorial.runnerController = runner;
			tutorial.tutorialMenu = Make("Tutorial menu");
			tutorial.requiredAction = action;
			Trigger<TutorialCollider>(5, 0.5f).tutorialEvent = tutorial;
			Host.Frames(145);
			Assert.True(GameController.isTutorialVisible && tutorial.tutorialMenu.active);
			Assert.Equal(0, Time.timeScale);
			// This key never matches the action: UpArrow for SwipeDown and DownArrow for every
			// other action, Tap included. The tutorial must stay up.
			Key(action == TutorialEvent.RequiredActions.SwipeDown ? KeyCode.UpArrow : KeyCode.DownArrow);
			Host.Frame();
			Assert.True(GameController.isTutorialVisible);
			// Indexing by (int)action assumes SwipeUp, SwipeDown, SwipeLeft and SwipeRight are 0
			// to 3 in that order; Tap is given a mouse press instead.
			if (action == TutorialEvent.RequiredActions.Tap)
				Input.PressMouse(0);
			else
				Input.PressKey(new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow }[(int)action]);
			Host.Frames(2);
			Assert.False(GameController.isTutorialVisible || tutorial.tutorialMenu.active);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void ASuddenStopOfARagdollPlaysTheCrush()
	{
		LevelScene.MainCamera();
		Box("Block", -5, -1, 5, 0);
		// Dropped from y 4 onto the Block. No sound is expected in the first 40 frames, and the
		// crush clip must play as a one-shot within the next 10.
		GameObject ragdoll = Body("Ragdoll", 0, 4);
		ragdoll.rigidbody.isKinematic = false;
		RagdollEffects effects = ragdoll.AddComponent<RagdollEffects>();
		effects.boneCrush = new AudioClip("crush", 1);
		Host.Frames(40);
		Assert.Null(GameObject.Find("One shot audio"));
		Host.Frames(10);
		Assert.Equal(effects.boneCrush, GameObject.Find("One shot audio").GetComponent<AudioSource>().clip);
	}

	/// <summary>
	/// Checks that two quaternions are equal up to sign, because q and -q give the same rotation:
	/// |dot| must be 1 to four decimals.
	/// </summary>
	static void Same(Quaternion a, Quaternion b) { Assert.Equal(1, System.Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 4); }

	[Fact]
	public void MovingObjectsFollowTheirRules()
	{
		Hook hook = Make<Hook>("Hook", 0, 3, 4);
		Train train = Make<Train>("Train");
		MovingTexture texture = Make<MovingTexture>("Texture");
		texture.gameObject.AddComponent<Renderer>();
		RotatingObject rotating = Make<RotatingObject>("Rotating");
		RotateGUIAround around = Make<RotateGUIAround>("Around");
		around.rotateDir = -1;
		RotateGUI gui = Make<RotateGUI>("Gui");
		Orbiter orbiter = Make<Orbiter>("Orbiter");
		// Forty frames. The expected values below use 0.8 as the elapsed time, so each frame
		// counts as 0.02 seconds.
		Host.Frames(40);

		Assert.InRange((new Vector3(0, 3 + Mathf.Sin(0.8f) * 2, 0) - hook.transform.position).magnitude, 0, 1e-3f);
		// The train is expected at x 80, which is 2 units per frame over 40 frames.
		Assert.Equal(80, train.transform.position.x, 3);
		Assert.Equal(0.6f, texture.renderer.material.mainTextureOffset.x, 3);
		// A rotateDir of -1 gives -40 degrees about z after 40 frames, one degree per frame.
		Same(Quaternion.Euler(0, 0, -40), around.transform.rotation);
		Same(Quaternion.Euler(new Vector3(1, 1, 1) * Mathf.Sin(0.8f) * 2), gui.transform.rotation);
		Assert.InRange((new Vector3(10 * Mathf.Sin(0.8f), 10 * Mathf.Cos(0.8f), 0) - orbiter.transform.localPosition).magnitude, 0, 1e-3f);
		// RotatingObject should apply Euler(5, 3, 0) once per frame on the right. The 40 steps are
		// multiplied in turn, because scaling the angles by 40 would give a different rotation
		// about two axes.
		Quaternion step = Quaternion.Euler(5, 3, 0), turned = Quaternion.identity;
		for (int i = 0; i < 40; i++)
			turned = turned * step;
		Same(turned, rotating.transform.rotation);
	}
}

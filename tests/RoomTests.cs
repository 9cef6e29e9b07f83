/*
 * Checks the adventure room scene: the title's start button gates clicks on characters, and the
 * hero walks to a clicked character or floor point. It also checks which dialog line is shown for
 * a given finished-level count, objects shown or hidden by level and player prefs, a camera turned
 * toward its target, a door trigger that loads a scene, and the title camera slide. Each test
 * builds its objects with the GameTest helpers and advances time with Host.Frame, then asserts on
 * positions and controller fields.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	Camera camera;
	AdventureController room;

	public RoomTests() { camera = MakeCamera("Main Camera", "MainCamera"); }

	/// <summary>
	/// Makes a fresh AdventureController and keeps it in room, with hero and walk target both at x
	/// and z 10. Character copies room into its controllers, so Hero must be called first or those
	/// links stay null.
	/// </summary>
	GameObject Hero(float x)
	{
		room = Make<AdventureController>("AdventureController");
		room.hero = Make("Hero", x, 0, 10);
		room.target = Make("Target", x, 0, 10);
		return room.hero;
	}

	TalkableCharacter Character(float x, int visibleFromLevel)
	{
		TalkableCharacter character = Button<TalkableCharacter>("Smith", x, 0);
		character.charName = "Smith";
		character.dialogs = new string[] { "first", "second", "third" };
		// A character whose visibleFromLevel is above LevelsList.finishedLevels is hidden; with 3
		// against 2 finished levels, RoomObjectsShowFollowAndLoad expects it inactive.
		character.visibleFromLevel = visibleFromLevel;
		character.adventureController = room;
		character.dialogController = Make<DialogController>("Dialog");
		character.dialogController.adventureController = room;
		character.dialogController.dialogText = Make<GUIText>("Text");
		character.dialogController.dialogName = Make<GUIText>("Name");
		return character;
	}

	[Fact]
	public void AfterTheStartAClickedCharacterIsWalkedToAndTalks()
	{
		// The title is made first, so it runs first in a frame.
		TitleController title = Make<TitleController>("Title");
		title.orthoCamera = camera;
		title.textButtonStart = Button<BoxCollider>("Start", 0, 3).gameObject;
		GameObject hero = Hero(-4);
		TalkableCharacter character = Character(4, 0);
		LevelsList.finishedLevels = 7;
		Host.Frame();

		Click(camera, character);
		// Before the start button is pressed, a click on a character selects nothing.
		Assert.Null(room.selectedCharacter);
		Click(camera, title.textButtonStart.transform);
		Assert.True(AdventureController.startMoveCamera);
		// Pressing start does not move the walk target, which stays at the hero's x of -4.
		Assert.Equal(-4, room.target.transform.position.x);
		Click(camera, character);
		Assert.Equal(character.gameObject, room.selectedCharacter);
		// The loop is capped at 200 frames, so the test fails rather than hangs if the dialog
		// never opens. The extra frame lets the dialog text be filled in.
		for (int i = 0; i < 200 && !room.dialogOn; i++)
			Host.Frame();
		Host.Frame();

		// A squared distance under 4 means the hero stopped within 2 units of the character.
		Assert.True((hero.transform.position - character.transform.position).sqrMagnitude < 4);
		DialogController dialog = character.dialogController;
		Assert.True(dialog.dialogName.enabled && dialog.dialogText.enabled);
		Assert.Equal("Smith", dialog.dialogName.text);
		// With 7 finished levels the second of the three lines is shown; the floor test below
		// expects the third at 20.
		Assert.Equal("second", dialog.dialogText.text);
		// Clicking the talking character again closes the dialog and clears the selection.
		Click(camera, character);
		Assert.False(room.dialogOn || dialog.dialogText.enabled);
		Assert.Null(room.selectedCharacter);
	}

	[Fact]
	public void AClickOnTheFloorWalksTheHeroThereAndPastTheLinesTheLastIsSaid()
	{
		GameObject hero = Hero(-4);
		Box("Floor", -20, -1, 20, 0).transform.position = new Vector3(0, -0.5f, 10);
		TalkableCharacter character = Character(6, 0);
		LevelsList.finishedLevels = 20;
		// Setting the flag directly skips the title, so floor clicks are handled at once.
		AdventureController.startMoveCamera = true;
		Host.Frame();
		// The screen point of (2, -0.5, 8) lies over the floor box, so the hero should end at x 2
		// within two decimals.
		Input.mousePosition = ScreenPoint(camera, new Vector3(2, -0.5f, 8));
		Input.PressMouse(0);
		Host.Frames(150);

		Assert.Equal(2, hero.transform.position.x, 2);
		Assert.False(room.dialogOn);
		// Selects the character by setting the fields a click would set, so the walk and dialog
		// can be tested without a click.
		room.selectedCharacter = character.gameObject;
		room.target.transform.position = character.transform.position;
		Host.Frames(150);
		Assert.Equal("third", character.dialogController.dialogText.text);
	}

	[Fact]
	public void RoomObjectsShowFollowAndLoad()
	{
		Hero(0);
		TalkableCharacter hidden = Character(4, 3);
		LevelsList.finishedLevels = 2;
		EnableFromPrefs shown = Make<EnableFromPrefs>("Shown"), unset = Make<EnableFromPrefs>("Unset");
		shown.gameObject.AddComponent<Renderer>();
		unset.gameObject.AddComponent<Renderer>();
		shown.prefName = "egg 1";
		unset.prefName = "egg 2";
		PlayerPrefs.SetInt("egg 1", 1);
		TargetedCamera looking = Make<TargetedCamera>("Looking");
		looking.target = Make("Looked at", 3, 4, 0);
		Loading();
		InteractionObject door = Button<InteractionObject>("Door", 0, -5);
		door.sceneToGoName = "levels";
		door.collider.isTrigger = true;
		GameObject player = Make("Player", 0, -5, 10);
		player.tag = "Player";
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>().useGravity = false;
		Host.Frame();

		Assert.False(hidden.gameObject.active);
		Assert.True(shown.renderer.enabled);
		Assert.False(unset.renderer.enabled);
		// Expected 0.6 and 0.8 are 3/5 and 4/5, the unit direction toward the target at (3, 4, 0).
		Vector3 facing = looking.transform.rotation * Vector3.forward;
		Assert.Equal(0.6f, facing.x, 3);
		Assert.Equal(0.8f, facing.y, 3);
		Assert.Equal("levels", Application.loadedLevelName);
	}

	[Fact]
	public void TheTitleCameraSlidesOnceAlongTheCurveThenStops()
	{
		MoveCameraAfterTouchStart slide = Button<MoveCameraAfterTouchStart>("Touch to start", 0, 0);
		slide.touchCamera = camera;
		slide.alpha = camera.transform;
		slide.beta = Make("Beta", 0, 10, -10).transform;
		slide.slideCurve = AnimationCurve.Linear(0, 0, 1, 1);
		slide.duration = 0.5f;
		Host.Frame();
		// The slide starts only after its button is clicked, moving the camera from alpha to beta
		// over 0.5 seconds on a linear curve.
		Click(camera, slide);
		Host.Frames(10);
		// Partway through the slide the camera is between 3 and 7 on its way from y 0 to y 10.
		// Twenty frames later it sits exactly on beta and the component has disabled itself, so it
		// slides only once.
		Assert.InRange(camera.transform.position.y, 3, 7);
		Host.Frames(20);
		Assert.Equal(new Vector3(0, 10, -10), camera.transform.position);
		Assert.False(slide.enabled);
	}
}

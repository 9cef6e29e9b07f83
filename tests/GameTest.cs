using System;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game: the engine, the service and the game's statics start over.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		ScoreloopService.Reset();
		GameController.gameState = GameController.numberOfBars = GameController.soundOnOff = GameController.musicOnOff = 0;
		GameController.preStart = true;
		GameController.isPaused = GameController.levelFinished = GameController.isSlowMode = GameController.isTutorialVisible = false;
		GameController.globalLevelList = null;
		GameController.globalLevelListStars = GameController.globalAluminiumLevelList = null;
		GameController.survivalPoints = DistanceCounter.distance = LevelsController.sumOfAluminium = LevelsList.finishedLevels = 0;
		LevelsList.loadedLevelsFromPrefs = AdventureController.startMoveCamera = BackgroundMusic.muteOnPause = false;
		LevelHolder.selectedLevel = null;
		RunnerController.isOnLadderCounter = RunnerController.isOnMovingCounter = RunnerController.isOnRotateCounter = RunnerController.isOnSlidingCounter = 0;
	}

	public void Dispose() { Host.Reset(); }

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0) { return LevelScene.Make(name, new Vector3(x, y, z)); }

	protected static T Make<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Make(name, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// A one-unit box collider at the place, with the component.
	/// </summary>
	protected static T Button<T>(string name, float x, float y, float z = 10) where T : Component, new()
	{
		GameObject go = Make(name, x, y, z);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	protected static Camera MakeCamera(string name, string tag = "Untagged")
	{
		Camera camera = Make<Camera>(name);
		camera.tag = tag;
		return camera;
	}

	protected static GameObject Box(string tag, float x0, float y0, float x1, float y1, bool trigger = false)
	{
		return LevelScene.Box(tag, tag, new Vector3(x0, y0, -2), new Vector3(x1, y1, 2), trigger);
	}

	/// <summary>
	/// Where a world point shows on screen through a camera that looks along z.
	/// </summary>
	protected static Vector3 ScreenPoint(Camera camera, Vector3 world)
	{
		Vector3 v = world - camera.transform.position;
		float spread = Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2);
		return new Vector3((v.x / v.z / spread / Screen.width * Screen.height + 1) * Screen.width / 2, (v.y / v.z / spread + 1) * Screen.height / 2, 0);
	}

	/// <summary>
	/// Mouse down and up over the object, as seen from the camera, a frame each.
	/// </summary>
	protected static void Click(Camera camera, Component target)
	{
		Input.mousePosition = ScreenPoint(camera, target.transform.position);
		Input.PressMouse(0);
		Host.Frame();
		Input.ReleaseMouse(0);
		Host.Frame();
	}

	/// <summary>
	/// The mouse pressed at a screen point, for a frame.
	/// </summary>
	protected static void PressAt(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.PressMouse(0);
		Host.Frame();
	}

	protected static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Host.Frame();
		Input.ReleaseKey(key);
	}

	protected static LoadingController Loading()
	{
		LoadingController loading = Make<LoadingController>("LoadingController");
		loading.loadingText = loading.gameObject.AddComponent<GUIText>();
		loading.loadingTexture = loading.gameObject.AddComponent<GUITexture>();
		loading.loadingText.enabled = loading.loadingTexture.enabled = false;
		return loading;
	}

	/// <summary>
	/// Frames until the level has loaded, or throws.
	/// </summary>
	protected static void AssertLoads(string level, int frames = 3)
	{
		for (int i = 0; i < frames && Application.loadedLevelName != level; i++)
			Host.Frame();
		Assert.Equal(level, Application.loadedLevelName);
	}

	/// <summary>
	/// The in-game menu as a level holds it, seen by its own camera "Camera" high above the level.
	/// </summary>
	protected static GameGui Gui()
	{
		MakeCamera("Camera").transform.position = new Vector3(0, 50, 0);
		GameGui gui = Make<GameGui>("Gui");
		gui.restartText = Button<TextMesh>("Restart", -3, 52);
		gui.exitText = Button<TextMesh>("Exit", -1, 52);
		gui.nextMissionText = Button<TextMesh>("Next mission", 1, 52);
		gui.pauseButton = Button<BoxCollider>("Pause", 3, 52).gameObject;
		gui.missionFailedText = Make<TextMesh>("Mission failed");
		gui.pausedMenu = Make("Paused menu");
		gui.pausedExit = Button<TextMesh>("Paused exit", -3, 48);
		gui.pausedResume = Button<TextMesh>("Paused resume", -1, 48);
		gui.pausedRestart = Button<TextMesh>("Paused restart", 1, 48);
		foreach (TextMesh item in new TextMesh[] { gui.pausedExit, gui.pausedResume, gui.pausedRestart })
			item.transform.parent = gui.pausedMenu.transform;
		gui.gear = Make("Gear");
		gui.bar1 = Make("Bar1");
		gui.bar2 = Make("Bar2");
		gui.bar3 = Make("Bar3");
		foreach (GameObject bar in new GameObject[] { gui.bar1, gui.bar2, gui.bar3 })
			bar.transform.parent = gui.gear.transform;
		return gui;
	}

	protected static void Click(Component target) { Click(GameObject.Find("Camera").camera, target); }

	/// <summary>
	/// A new level: the game, the following main camera, a Block and further ground, and the runner, not yet started.
	/// </summary>
	protected static RunnerController RunnerLevel(float spawnY = 1, string groundTag = "Block", string groundName = "Block")
	{
		Host.Reset();
		Make<GameController>("GameController");
		LevelScene.MainCamera();
		Box("Block", -50, -1, 1, 0);
		LevelScene.Box(groundName, groundTag, new Vector3(1, -1, -2), new Vector3(200, 0, 2), false);
		return LevelScene.Runner(new Vector3(0, spawnY, 0));
	}

	/// <summary>
	/// The board that the game's scores controller loads for the search type, or null when none comes.
	/// </summary>
	protected static Score[] Loaded(int searchType)
	{
		Score[] board = null;
		NotificationListener<Score[]> read = (scores, context) => board = scores;
		NotificationDispatcher<Score[]>.AddReceiver(read);
		OnlineScoresController.instance.GetScores(0, searchType);
		Host.Frames(2);
		NotificationDispatcher<Score[]>.RemoveReceiver(read);
		return board;
	}
}

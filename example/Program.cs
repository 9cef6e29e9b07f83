// The start: plays the engine's part for one small level built in code, makes the swipes given on the command line
// (frame:direction, such as 200:up) and prints how the run went.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LevelScene
{
	public static GameObject Make(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// A box collider from min to max corner, tagged, as a trigger or solid.
	/// </summary>
	public static GameObject Box(string name, string tag, Vector3 min, Vector3 max, bool trigger)
	{
		GameObject go = Make(name, (min + max) / 2);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = max - min;
		box.isTrigger = trigger;
		return go;
	}

	public static GameObject Prefab(string name, bool withChild)
	{
		GameObject go = new GameObject(name);
		if (withChild)
			Make(name + " part", Vector3.zero).transform.parent = go.transform;
		go.AddComponent<Animation>();
		return Host.Prefab(go);
	}

	/// <summary>
	/// The main camera that follows the target, as a level holds it.
	/// </summary>
	public static SmoothFollowCamera2D MainCamera()
	{
		GameObject go = Make("Main Camera", new Vector3(0, 4, -20));
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go.AddComponent<SmoothFollowCamera2D>();
	}

	/// <summary>
	/// The runner as a level holds it: tagged Player, with its capsule, rigidbody, animated child, particles and
	/// prefabs, held at its spawn point until the start.
	/// </summary>
	public static RunnerController Runner(Vector3 spawn)
	{
		GameObject hero = Make("Hero", spawn);
		hero.tag = "Player";
		hero.AddComponent<CapsuleCollider>().radius = 0.4f;
		hero.AddComponent<Rigidbody>();
		RunnerController runner = hero.AddComponent<RunnerController>();
		runner.spawnPoint = Make("Spawn point", spawn);
		runner.animatedObject = Make("Body", spawn);
		runner.animatedObject.AddComponent<Animation>();
		runner.animatedObject.transform.parent = hero.transform;
		runner.dustParticle = Make("Dust", spawn).AddComponent<ParticleSystem>();
		runner.fireParticle = Make("Fire", spawn).AddComponent<ParticleSystem>();
		runner.jetpackParticle = runner.boostLeftParticle = runner.boostRightParticle = runner.diveParticle = Prefab("Puff", false);
		runner.ragdollPrefab = Prefab("Ragdoll", true);
		runner.endLevelAnimationPrefab = Prefab("End flight", true);
		return runner;
	}

	/// <summary>
	/// The level: ground with a wall to jump, two bars and the end, a floor below that ends a fall, the score.
	/// </summary>
	public static RunnerController Build(string[] levels)
	{
		Make("GameController", Vector3.zero).AddComponent<GameController>();
		GameObject loading = Make("LoadingController", Vector3.zero);
		LoadingController loadingController = loading.AddComponent<LoadingController>();
		loadingController.loadingText = loading.AddComponent<GUIText>();
		loadingController.loadingTexture = loading.AddComponent<GUITexture>();
		Make("LevelsList", Vector3.zero).AddComponent<LevelsList>().stringLevelList = levels;

		RunnerController runner = Runner(new Vector3(0, 2, 0));
		MainCamera().target = runner.transform;
		Box("Ground", "Block", new Vector3(-5, -1, -2), new Vector3(80, 0, 2), false);
		Box("Wall", "Block", new Vector3(30, 0, -2), new Vector3(31, 3, 2), false);
		Box("Bar", "Untagged", new Vector3(9.5f, 0, -0.5f), new Vector3(10.5f, 1.5f, 0.5f), true).AddComponent<AluminiumBar>();
		Box("Bar", "Untagged", new Vector3(54.5f, 0, -0.5f), new Vector3(55.5f, 1.5f, 0.5f), true).AddComponent<AluminiumBar>();
		Box("Level end", "Untagged", new Vector3(60, 0, -2), new Vector3(61, 10, 2), true).AddComponent<LevelEnd>();
		Box("Floor", "Untagged", new Vector3(-100, -40, -10), new Vector3(200, -30, 10), true).AddComponent<FloorController>();
		GameObject score = Make("Score", new Vector3(0.1f, 0.9f, 0));
		score.AddComponent<GUIText>();
		score.AddComponent<DistanceCounter>().hero = runner.gameObject;
		return runner;
	}

	/// <summary>
	/// A drag from the screen's middle: pressed at this frame, moved the next, released the one after.
	/// </summary>
	public static void Swipe(int frame, string direction, int now)
	{
		Vector3 middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Vector3 way = direction == "up" ? Vector3.up : direction == "down" ? Vector3.down : direction == "left" ? Vector3.left : Vector3.right;
		if (now == frame) {
			Input.mousePosition = middle;
			Input.PressMouse(0);
		} else if (now == frame + 1) {
			Input.mousePosition = middle + way * 150;
		} else if (now == frame + 2) {
			Input.ReleaseMouse(0);
		}
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length == 0)
			args = new string[] { "200:up" };
		List<KeyValuePair<int, string>> swipes = new List<KeyValuePair<int, string>>();
		foreach (string arg in args) {
			string[] parts = arg.Split(':');
			swipes.Add(new KeyValuePair<int, string>(int.Parse(parts[0]), parts[1]));
		}

		Host.Reset();
		string[] levels = { "city1", "city2" };
		Host.Level("city1", () => LevelScene.Build(levels));
		Host.Load("city1");
		GameObject score = GameObject.Find("Score");
		for (int frame = 0; frame < 1500 && GameController.gameState == 0; frame++) {
			foreach (KeyValuePair<int, string> swipe in swipes) {
				if (swipe.Key == frame)
					Console.WriteLine("frame " + frame + ": swipe " + swipe.Value);
				LevelScene.Swipe(swipe.Key, swipe.Value, frame);
			}
			Host.Frame();
		}
		Host.Frames(100);
		Console.WriteLine(score.GetComponent<GUIText>().text);
		if (GameController.gameState == 2) {
			Console.WriteLine("finished with " + GameController.numberOfBars + " bars; saved: stars city1 = "
				+ PlayerPrefs.GetInt("stars city1") + ", unlocked city2 = " + PlayerPrefs.GetInt("unlocked city2"));
		} else {
			Console.WriteLine(GameController.gameState == 1 ? "failed" : "still running");
		}
	}
}

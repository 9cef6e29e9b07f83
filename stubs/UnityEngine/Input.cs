// Stand-in for the engine's clock, input, screen, application and prefs (UnityEngine). The host sets the input
// and the screen; GetMouseButtonDown/Up and GetKeyDown are true in the frame of the press or release only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, LeftAlt, RightAlt }

	public static class Time
	{
		static double now, fixedNow;
		static float frameDelta;
		internal static bool inFixedStep;

		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;

		/// <summary>
		/// Inside a fixed step, time and deltaTime are the fixed step's, as in the engine.
		/// </summary>
		public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void Advance(float realSeconds)
		{
			frameDelta = realSeconds * timeScale;
			now += frameDelta;
		}

		/// <summary>
		/// A fixed step is due while fixedTime lags behind time by a fixedDeltaTime or more.
		/// </summary>
		internal static bool FixedStepDue()
		{
			if (fixedDeltaTime <= 0 || now - fixedNow < fixedDeltaTime - 1e-6)
				return false;
			fixedNow += fixedDeltaTime;
			return true;
		}

		internal static void Reset()
		{
			now = fixedNow = frameDelta = 0;
			inFixedStep = false;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public static class Input
	{
		static HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static int touchCount;

		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>
		/// By the key's name, such as "left alt".
		/// </summary>
		public static bool GetKey(string name) { return keys.Contains((KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", string.Empty), true)); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		// The host's side.
		public static void PressMouse(int button) { held.Add(button); down.Add(button); }
		public static void ReleaseMouse(int button) { held.Remove(button); up.Add(button); }
		public static void PressKey(KeyCode key) { keys.Add(key); keysDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { keys.Remove(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			keys.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			touchCount = 0;
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static bool isLoadingLevel;
		public static int targetFrameRate = -1;

		/// <summary>
		/// The level loads at the frame's end.
		/// </summary>
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
		public static void Quit() { Host.quitAsked = true; }
		public static void OpenURL(string url) { Host.openedURL = url; }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
	}
}

// Stand-in for the engine's own loop (UnityEngine), the part the real engine plays: the running scene, frames,
// messages, destroys and level loads. The host (a test or the example) builds scenes in code and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Real seconds per frame, before Time.timeScale.
		/// </summary>
		const float frameLength = 0.02f;
		public static string openedURL;
		public static bool quitAsked;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool inFrame;
		static List<Object> doomed = new List<Object>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string levelToLoad;

		/// <summary>
		/// Ends the running game: every object goes (with OnDisable), and time, input, prefs, screen and builders
		/// start over.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			objects.Clear();
			doomed.Clear();
			builders.Clear();
			levelToLoad = null;
			openedURL = null;
			quitAsked = false;
			Application.loadedLevelName = string.Empty;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			PlayerPrefs.DeleteAll();
			Screen.width = 1024;
			Screen.height = 768;
		}

		/// <summary>
		/// Registers what builds a level's scene when it is loaded; an unregistered level loads empty.
		/// </summary>
		public static void Level(string name, Action build) { builders[name] = build; }

		/// <summary>
		/// Takes an object and its children out of the running scene, to be copied with Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>()) {
				t.gameObject.prefab = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		/// <summary>
		/// Loads a level now: what was not kept goes, then the level's builder runs.
		/// </summary>
		public static void Load(string name)
		{
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept)
					Remove(go);
			Application.loadedLevelName = name;
			Application.isLoadingLevel = true;
			Action build;
			if (builders.TryGetValue(name, out build))
				build();
			Application.isLoadingLevel = false;
		}

		/// <summary>
		/// Sends a message, such as OnApplicationPause or OnApplicationFocus with its state, to every running object.
		/// </summary>
		public static void Send(string message, object argument)
		{
			foreach (GameObject go in Running())
				Send(go, message, argument);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		/// <summary>
		/// One frame: Awake and Start where due, the fixed steps that time has come to (FixedUpdate, then bodies
		/// move and triggers are sent), Update, LateUpdate and OnGUI, the sounds' clocks, then the frame's end:
		/// input flags clear, destroyed objects go and an asked-for level loads.
		/// </summary>
		public static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			StartAll();
			Time.Advance(frameLength);
			while (Time.FixedStepDue()) {
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			StartAll();
			CallAll("Update");
			CallAll("LateUpdate");
			CallAll("OnGUI");
			AudioSource.Advance(frameLength);
			Input.EndFrame();
			foreach (Object obj in doomed.ToArray())
				Remove(obj);
			doomed.Clear();
			inFrame = false;
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		internal static List<GameObject> Running() { return objects.FindAll(go => go.active && !go.destroyed); }

		/// <summary>
		/// The components of a kind on the running objects, as they are now.
		/// </summary>
		internal static List<T> Running<T>() where T : Component
		{
			List<T> all = new List<T>();
			foreach (GameObject go in Running())
				foreach (Component c in go.components)
					if (c is T)
						all.Add((T)c);
			return all;
		}

		static void StartAll()
		{
			List<MonoBehaviour> all = Running<MonoBehaviour>();
			foreach (MonoBehaviour b in all)
				Awake(b);
			foreach (MonoBehaviour b in all)
				if (!b.started && b.enabled && b.gameObject.active && !b.destroyed) {
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static void Awake(MonoBehaviour b)
		{
			if (!b.awoken && !b.destroyed) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		/// <summary>
		/// Objects made during a frame wake at once; those that the host builds wake at the next frame's start.
		/// </summary>
		internal static void Created(GameObject go)
		{
			if (!inFrame || !go.active || go.prefab)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Awake((MonoBehaviour)c);
		}

		/// <summary>
		/// Behaviours that are to be destroyed at this frame's end get no more of the frame's messages.
		/// </summary>
		static void CallAll(string message)
		{
			foreach (MonoBehaviour b in Running<MonoBehaviour>())
				if (b.started && b.enabled && b.gameObject.active && !Doomed(b))
					Call(b, message, null);
		}

		static bool Doomed(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (doomed.Contains(t.gameObject))
					return true;
			return doomed.Contains(c);
		}

		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
					Call((MonoBehaviour)c, message, argument);
		}

		/// <summary>
		/// Finds the message by name on the behaviour's class or a base class, public or not, with or without its
		/// parameter.
		/// </summary>
		internal static void Call(Behaviour b, string message, object argument)
		{
			MethodInfo method;
			if (!methods.TryGetValue((b.GetType(), message), out method)) {
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length <= 1)
							method = m;
				methods[(b.GetType(), message)] = method;
			}
			if (method == null)
				return;
			try {
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).awoken)
					Call((MonoBehaviour)c, "OnDisable", null);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !doomed.Contains(obj))
				doomed.Add(obj);
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed)
				return;
			Component component = obj as Component;
			if (component != null) {
				if (component is MonoBehaviour && ((MonoBehaviour)component).enabled && component.gameObject.active)
					Call((MonoBehaviour)component, "OnDisable", null);
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform)
				Remove(child.gameObject);
			if (go.active)
				Disable(go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>
		/// Copies a game object with its children and components, fields included; references inside the copied
		/// hierarchy point at the copy.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The thing you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree((GameObject)original, map);
			foreach (Object made in map.Values)
				for (Type t = made.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(made) as Object;
						if (!ReferenceEquals(value, null) && map.ContainsKey(value))
							f.SetValue(made, map[value]);
					}
			copy.transform.parentTransform = null;
			copy.transform.position = ((GameObject)original).transform.position;
			copy.transform.rotation = ((GameObject)original).transform.rotation;
			foreach (Transform t in copy.GetComponentsInChildren<Transform>())
				Created(t.gameObject);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(true);
			copy.name = original.name;
			copy.tag = original.tag;
			copy.active = original.active;
			map[original] = copy;
			objects.Add(copy);
			foreach (Component c in original.components) {
				Component made = (Component)c.Copy();
				map[c] = made;
				copy.Attach(made);
				if (made is Behaviour)
					((Behaviour)made).awoken = ((Behaviour)made).started = false;
			}
			copy.transform.children = new List<Transform>();
			foreach (Transform child in original.transform)
				copy.transform.children.Add(CopyTree(child.gameObject, map).transform);
			return copy;
		}
	}
}

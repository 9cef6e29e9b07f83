// Stand-in for the engine's object model (UnityEngine): objects, game objects and their components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// A destroyed object equals null and is false, as in the engine.
		/// </summary>
		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Unity's Equals treats a destroyed object as equal to null; this one compares references
		/// only, so it does not.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		internal Object Copy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			return copy;
		}

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public static Object Instantiate(Object original) { return Host.Instantiate(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// A Component original fails this cast, while Unity clones the component's game object
			// and returns the copied component.
			GameObject copy = (GameObject)Host.Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Keeps the object's whole hierarchy through level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.Running<Component>().Find(c => type.IsInstanceOfType(c));
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab;
		bool isActive = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		internal GameObject(bool bare) { }

		internal T Attach<T>(T component) where T : Component
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// This object's own flag: an inactive object runs nothing and is hit by nothing; its children keep theirs.
		/// </summary>
		public bool active
		{
			get { return isActive; }
			set {
				if (isActive && !value)
					Host.Disable(this);
				isActive = value;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			Host.Created(this);
			return component;
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// This object's components first, then each child's, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Unlike Unity's default, components on inactive children are included.
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in transform)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public static GameObject Find(string name)
		{
			// The whole name is compared; Unity's Find also takes a path of names joined by
			// slashes.
			foreach (GameObject go in Host.Running())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, where Unity throws.
			foreach (GameObject go in Host.Running())
				if (go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				// Only OnDisable is sent; enabling sends no OnEnable here, unlike Unity.
				if (isEnabled && !value && owner.active)
					Host.Call(this, "OnDisable", null);
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}
}

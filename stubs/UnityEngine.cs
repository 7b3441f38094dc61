// Stand-in for the game engine (UnityEngine): only what the game's scripts call, drawing nothing,
// plus Engine.RunFrame and Engine.Clear, which do the host's part of running frames and unloading
// a scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		// Like the engine's, a destroyed object counts as null.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return (!a && !b) || ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws here, unlike Unity, which also clones
		/// components.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject copy = ((GameObject)original).Clone(null);
			copy.Wake();
			return copy;
		}

		/// <summary>
		/// Destroys at once here, whereas Unity delays destruction to the end of the frame;
		/// OnDestroy is not called.
		/// </summary>
		public static void DestroyObject (Object obj) {
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			go.Destroy();
		}
	}

	public sealed class GameObject : Object {
		public string name;
		public readonly Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		// Finds an active object by name, or by a "parent/child" path.
		public static GameObject Find (string name) {
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects) {
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t && t.gameObject.name == path[i]) {
					t = t.parent;
					i--;
				}
				if (i < 0 && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>
		/// Only Awake is run here; OnEnable and OnDisable are never called, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			Wake();
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Wake();
			return c;
		}

		// Calls the method of that name, private ones included, on each component.
		public void SendMessage (string methodName) {
			foreach (Component c in components.ToArray()) c.Call(methodName);
		}

		// Awake runs once a component sits on an object that is active in the hierarchy.
		internal void Wake () {
			foreach (Component c in components.ToArray()) {
				if (!c.awoken && activeInHierarchy) {
					c.awoken = true;
					c.Call("Awake");
				}
			}
			if (!activeInHierarchy) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal void Destroy () {
			destroyed = true;
			transform.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.Destroy();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken;
		internal bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo (GameObject go) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.awoken = false;
			c.started = false;
			return c;
		}

		internal void Call (string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(this, null);
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	// No rotation: position is the parent's position plus localPosition.
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// As in the engine, a new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
			}
		}

		public Vector3 position {
			// The parent's scale is ignored here; Unity scales localPosition by it.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public void Translate (float x, float y, float z) {
			localPosition = localPosition + new Vector3(x, y, z);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();

		// Sets the frame time, runs pending Starts, then the Update of each active behaviour.
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.activeInHierarchy) live.AddRange(go.components.FindAll(c => c is MonoBehaviour));
			}
			foreach (Component b in live) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (Component b in live) {
				if (b.gameObject.activeInHierarchy) b.Call("Update");
			}
		}

		// Unloads the scene: every object is destroyed.
		public static void Clear () {
			foreach (GameObject go in objects.ToArray()) go.Destroy();
		}
	}
}

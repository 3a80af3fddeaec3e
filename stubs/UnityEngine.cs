// A plain stand-in for the Unity engine: only the parts that the game's scripts, the start and the
// tests call. Nothing is drawn or heard. The host (the start or a test) builds the scene with
// new GameObject, then loads it, runs frames, releases keys and clicks objects through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	/// <summary>
	/// A rotation. Nothing here turns, so it is only carried along.
	/// </summary>
	public struct Quaternion {
	}

	public enum KeyCode {
		Escape
	}

	/// <summary>
	/// Limits a field in the inspector; there is none here.
	/// </summary>
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// Lower bound in, upper bound out.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Input {
		internal static KeyCode releasedKey;
		internal static int releasedFrame = -1;

		/// <summary>
		/// True in the one frame after the host released the key.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) {
			return key == releasedKey && Host.frameCount == releasedFrame;
		}
	}

	public static class Time {
		/// <summary>
		/// Seconds of game time since the scene was loaded.
		/// </summary>
		public static float time {
			get { return Host.milliseconds / 1000f; }
		}
	}

	public class Object {
		internal bool destroyed;

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || a.destroyed;
			bool bGone = b is null || b.destroyed;
			return (aGone && bGone) || ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones a GameObject with its children and components into the scene. Fields of the clone's
		/// components that pointed into the original point at the clone's own parts, and their Awake
		/// has run when this returns.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clones = new Dictionary<Object, Object>();
			GameObject clone = Copy((GameObject)original, null, clones);

			foreach (Component component in clones.Values.OfType<Component>()) {
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(component) is Object value && clones.TryGetValue(value, out Object own)) {
							field.SetValue(component, own);
						}
					}
				}
			}

			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Awake(clones.Values.OfType<Component>().ToList());
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> clones) {
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			clones[original] = copy;
			clones[original.transform] = copy.transform;

			foreach (Component component in original.components) {
				var own = (Component)component.MemberwiseClone();
				copy.components.Add(own);
				clones[component] = own;
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, clones);
			}
			return copy;
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene at once; their coroutines end.
		/// </summary>
		public static void Destroy(Object obj) {
			var gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			foreach (Transform child in gameObject.transform.children) {
				Destroy(child.gameObject);
			}
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;

		/// <summary>
		/// A new object stands at the root of the scene.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene {
			get { return !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene); }
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Finds a component by its class name, as a button's On Click names it.
		/// </summary>
		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		/// <summary>
		/// Added to an object of a loaded scene, a script wakes at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (Host.loaded && inScene) {
				Host.Awake(new List<Component> { component });
			}
			return component;
		}

		/// <summary>
		/// The Find methods see only objects that are in the scene, active and not destroyed.
		/// </summary>
		public static GameObject Find(string name) {
			return Host.Live().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Host.Live().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.Live().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Quaternion rotation;

		internal Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// A new parent keeps the object where it stands in the world.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine to its first yield now, and on from there as game time passes.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Host.Step(this, routine);
		}

		/// <summary>
		/// Calls the script's method of that name, public or private, if it has one.
		/// </summary>
		internal void Send(string method) {
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Stands in for the renderer's animations: keeps the last trigger it was given.
	/// </summary>
	public class Animator : Component {
		public string lastTrigger;

		public void SetTrigger(string name) {
			lastTrigger = name;
		}
	}

	/// <summary>
	/// Stands in for the sound device: keeps each clip played, with its volume.
	/// </summary>
	public class AudioSource : Component {
		public readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip clip, float volume)>();

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add((clip, volumeScale));
		}
	}

	public class AudioClip : Object {
		public readonly string name;

		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// The host's side of the engine, for the start and the tests.
	/// </summary>
	public static class Host {
		/// <summary>
		/// Milliseconds of game time in one frame.
		/// </summary>
		const int frameTime = 20;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int milliseconds, frameCount;
		internal static bool loaded;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int wakeAt)> coroutines = new List<(MonoBehaviour owner, IEnumerator routine, int wakeAt)>();

		/// <summary>
		/// Makes the object and its children a prefab: out of the scene, to be cloned by Instantiate.
		/// </summary>
		public static void Prefab(GameObject gameObject) {
			gameObject.prefab = true;
		}

		/// <summary>
		/// Wakes every script in the scene, then runs the first frame at time 0.
		/// </summary>
		public static void Load() {
			loaded = true;
			Awake(objects.Where(go => go.inScene).SelectMany(go => go.components).ToList());
			Tick();
		}

		/// <summary>
		/// Runs frames until that much game time has passed.
		/// </summary>
		public static void Run(float seconds) {
			for (int ms = 0; ms < Math.Round(seconds * 1000); ms += frameTime) {
				Frame();
			}
		}

		public static void Frame() {
			milliseconds += frameTime;
			frameCount++;
			Tick();
		}

		/// <summary>
		/// The key was let go: Input.GetKeyUp sees it in the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key) {
			Input.releasedKey = key;
			Input.releasedFrame = frameCount + 1;
		}

		/// <summary>
		/// A tap on the object: its scripts get OnMouseUp if it is active in the scene.
		/// </summary>
		public static void Click(GameObject gameObject) {
			if (gameObject.inScene && gameObject.activeInHierarchy) {
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList()) {
					script.Send("OnMouseUp");
				}
			}
		}

		/// <summary>
		/// Destroys every object and coroutine and sets game time back to 0.
		/// </summary>
		public static void Clear() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			milliseconds = frameCount = 0;
			loaded = false;
			Input.releasedFrame = -1;
		}

		internal static IEnumerable<GameObject> Live() {
			return objects.Where(go => go.inScene && go.activeInHierarchy);
		}

		internal static void Awake(List<Component> components) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => !s.awoken)) {
				script.awoken = true;
				script.Send("Awake");
			}
		}

		/// <summary>
		/// Moves the coroutine on to its next yield, and keeps it until the time it waits for.
		/// </summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				int wait = routine.Current is WaitForSeconds w ? (int)Math.Round(w.seconds * 1000) : 1;
				coroutines.Add((owner, routine, milliseconds + wait));
			}
		}

		/// <summary>
		/// One frame: Start on scripts new to it, then Update, then the coroutines that are due.
		/// </summary>
		static void Tick() {
			List<MonoBehaviour> scripts = Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started)) {
				script.started = true;
				script.Send("Start");
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.gameObject.inScene && script.gameObject.activeInHierarchy) {
					script.Send("Update");
				}
			}
			foreach (var coroutine in coroutines.ToList()) {
				if (coroutine.owner.gameObject.destroyed) {
					coroutines.Remove(coroutine);
				}
				else if (milliseconds >= coroutine.wakeAt) {
					coroutines.Remove(coroutine);
					Step(coroutine.owner, coroutine.routine);
				}
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}

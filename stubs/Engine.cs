// Stand-in for the game engine (UnityEngine), part 2: objects, components, the frame loop and the
// engine's services, doing the work the scripts see. What a device would show or sound is printed
// as one line. Engine is the stand-in's own handle for the host: the scene list and the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static string pending;
		public static bool quit;

		public static void Load(string scene)
		{
			Console.WriteLine("level " + scene);
			if (!scenes.ContainsKey(scene))
			{
				Console.WriteLine("no scene " + scene);
				return;
			}
			objects.Clear();
			components.Clear();
			scenes[scene]();
		}

		// Awake is called by AddComponent; Start once before a component's first frame, then
		// FixedUpdate, the rigidbody step, Update, the animations' time and a pending level load.
		public static void Frame()
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>().Where(m => !m.started))
			{
				m.started = true;
				Call(m, "Start", null);
			}
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				Call(m, "FixedUpdate", null);
			// Rigidbodies here only move by their velocity, with no gravity, drag or collisions,
			// unlike Unity, which applies gravity by default.
			foreach (Rigidbody r in Live<Rigidbody>())
				if (!r.isKinematic && !r.sleeping)
					r.transform.position += r.velocity * Time.deltaTime;
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				Call(m, "Update", null);
			foreach (Animation a in Live<Animation>())
				a.time += Time.deltaTime;
			string scene = pending;
			pending = null;
			if (scene != null)
				Load(scene);
		}

		public static GameObject Named(string name)
		{
			return objects.FirstOrDefault(o => o.name == name);
		}

		internal static T[] Live<T>() where T : Component
		{
			return components.OfType<T>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
		}

		internal static void Call(Component c, string method, object value)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			ParameterInfo[] p = m.GetParameters();
			try
			{
				m.Invoke(c, p.Length == 0 ? null : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Object
	{
		public string name;

		public override string ToString() { return name; }

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.objects.Where(o => o.activeInHierarchy).Cast<Object>()
				.Concat(Engine.Live<Component>()).Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		bool self = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool active { get { return self; } set { self = value; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { self = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.components.Add(c);
			// Awake runs here even when the object is inactive, unlike Unity, which waits until
			// the object becomes active.
			Engine.Call(c, "Awake", null);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type)
		{
			if (!activeInHierarchy)
				return new Component[0];
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();
		}

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		// Reaches every script of an active object, disabled ones and private methods too.
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
					Engine.Call(m, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.SetActive(value); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public readonly List<Transform> children = new List<Transform>();
		Transform up;

		// A child keeps its local position and rotation, so it moves and turns with its parent.
		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(x, y, z); }
		public void Translate(Vector3 v) { position += rotation * v; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 target)
		{
			Vector3 d = Vector3.Normalize(target - position);
			rotation = Quaternion.Euler((float)(-Math.Asin(d.y) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public enum Space { Self }
	public enum SendMessageOptions { DontRequireReceiver }
	public enum ForceMode { Force, VelocityChange }
	public enum KeyCode { A, D, S, W }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public bool isKinematic, sleeping;

		public void Sleep() { sleeping = true; velocity = new Vector3(0, 0, 0); }
		public void WakeUp() { sleeping = false; }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			sleeping = false;
			velocity += mode == ForceMode.Force ? force / mass * Time.deltaTime : force;
		}
	}

	// A sphere collider; contacts come from the host.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision { }

	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Vector3 offset;

		/// <summary>
		/// The property name is ignored and any name sets mainTexture, unlike Unity, which sets the
		/// named property.
		/// </summary>
		public void SetTexture(string property, Texture texture) { mainTexture = texture; }
		/// <summary>
		/// The property name is ignored here too, and the offset is kept on the material itself.
		/// </summary>
		public void SetTextureOffset(string property, Vector3 value) { offset = value; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1, 1);
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;

		// The point lies in the rect: position times screen size plus pixelInset.
		public bool HitTest(Vector3 point)
		{
			Vector3 p = transform.position;
			float x = p.x * Screen.currentResolution.width + pixelInset.x;
			float y = p.y * Screen.currentResolution.height + pixelInset.y;
			return point.x >= x && point.x <= x + pixelInset.width && point.y >= y && point.y <= y + pixelInset.height;
		}
	}

	public class GUIText : Component
	{
		public int fontSize;
		public string text;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Console.WriteLine("play " + clip); }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float normalizedSpeed = 1;
	}

	// One clip; it plays for its length over its speed.
	public class Animation : Component
	{
		public string clip;
		public float length = 1;
		public float time;
		readonly AnimationState state = new AnimationState();
		bool playing;

		/// <summary>
		/// Any name gives the one shared state, unlike Unity, which gives null for a clip it does
		/// not have.
		/// </summary>
		public AnimationState this[string name] { get { return state; } }
		public bool isPlaying { get { return playing && time < length / state.normalizedSpeed; } }
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// A 60-degree perspective camera.
	public class Camera : Component
	{
		/// <summary>
		/// This is the first enabled camera on an active object, whatever its tag, unlike Unity,
		/// which wants the MainCamera tag.
		/// </summary>
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 point)
		{
			Resolution s = Screen.currentResolution;
			float t = (float)Math.Tan(Math.PI / 6);
			Vector3 d = new Vector3((2 * point.x / s.width - 1) * t * s.width / s.height, (2 * point.y / s.height - 1) * t, 1);
			return new Ray { origin = transform.position, direction = Vector3.Normalize(transform.rotation * d) };
		}
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			Vector3 d = Vector3.Normalize(direction);
			return Engine.Live<Collider>().Where(c =>
			{
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot(to, d);
				return along >= -c.radius && along <= distance + c.radius && (to - d * along).magnitude <= c.radius;
			}).Select(c => new RaycastHit { collider = c }).ToArray();
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed at 0.02 for every frame, so 50 frames make one second, unlike Unity, where
		/// it follows the frame rate.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	// Set by the host: the touch position and its button edges, the held keys, the accelerometer.
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool down, held, up;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// The button number is ignored, so every button reads the one touch the host sets.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		/// <summary>
		/// This can be assigned here, unlike Unity, where currentResolution is read-only.
		/// </summary>
		public static Resolution currentResolution = new Resolution { width = 800, height = 480 };
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
	}

	// Ints kept in a file by Save and read back on the next run.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static SortedDictionary<string, int> prefs;

		public static SortedDictionary<string, int> all
		{
			get
			{
				if (prefs == null)
					Load();
				return prefs;
			}
		}

		public static void Load()
		{
			prefs = new SortedDictionary<string, int>();
			if (File.Exists(path))
				foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')))
					prefs[kv[0]] = int.Parse(kv[1]);
		}

		public static int GetInt(string key, int defaultValue = 0) { return all.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void Save() { File.WriteAllLines(path, all.Select(kv => kv.Key + "=" + kv.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}
}

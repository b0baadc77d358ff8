// Stand-in for the Unity engine's scripting API (namespace UnityEngine), as far as the scripts in
// src/ and the host in example/ call it: no rendering and no real physics. Engine, at the end,
// is the host's side of it: scenes, frames and what the scripts leave to the end of a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		/// <summary>
		/// A Component argument throws InvalidCastException in this stub, unlike Unity, which also
		/// accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.kept = true;

		/// <summary>
		/// For a component this stub returns a shallow copy that still points at the original's
		/// object and isn't attached to it; Unity clones the component's whole GameObject and
		/// returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) => original.Copy();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)original.Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal Object Clone() => (Object)MemberwiseClone();

		internal virtual Object Copy()
		{
			Object copy = Clone();
			copy.name += "(Clone)";
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, time));

		public static void print(object message) => Debug.Log(message);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// No OnEnable or OnDisable is sent here, nor Awake to a behaviour added while inactive,
		/// unlike Unity, which sends these on activation.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Send(behaviour, "Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Calls the named method on each behaviour of this object, as an NGUI button calls its handler.
		/// </summary>
		public void SendMessage(string methodName)
		{
			if (!Message(methodName, null)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Message(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				received |= Engine.Send(behaviour, methodName, value);
			return received;
		}

		internal override Object Copy()
		{
			GameObject copy = CopyTree(null);
			copy.name += "(Clone)";
			return copy;
		}

		GameObject CopyTree(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip(1))
			{
				Component clone = (Component)component.Clone();
				clone.gameObject = copy;
				// Cloned behaviours get no Awake here, and their list or array fields stay shared
				// with the original; Unity calls Awake on an active instance and gives it its own
				// copies of serialized fields.
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform);
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			// A parent's localScale is ignored here; in Unity it also scales the child's offset.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root => parent == null ? this : parent.root;

		public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		System.Numerics.Quaternion Numerics => new System.Numerics.Quaternion(x, y, z, w);

		static Quaternion From(System.Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(System.Numerics.Quaternion.Slerp(a.Numerics, b.Numerics, Math.Clamp(t, 0f, 1f)));

		public static Quaternion Inverse(Quaternion rotation) => From(System.Numerics.Quaternion.Inverse(rotation.Numerics));

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => From(lhs.Numerics * rhs.Numerics);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.Numerics);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The maximum is left out.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	/// <summary>
	/// Keeps its ints in a text file, one key=value a line, so that they carry over between runs.
	/// The file is a setting: the PLAYERPREFS environment variable, else PlayerPrefs.txt in the
	/// working directory.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static Dictionary<string, int> values;
		static string valuesPath;

		static Dictionary<string, int> Values()
		{
			if (valuesPath != path)
			{
				valuesPath = path;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			// The file is rewritten on each SetInt in this stub, whereas Unity keeps changes in
			// memory until PlayerPrefs.Save or quitting.
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedIndex;
		public static string loadedLevelName => Engine.loadedName;

		public static void LoadLevel(string name) => Engine.Load(name);

		public static void LoadLevel(int index)
		{
			string name = Engine.scenes.FirstOrDefault(s => s.Value.index == index).Key;
			if (name == null) Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build");
			else Engine.Load(name);
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>
	/// A sphere around its object.
	/// </summary>
	public class Collider : Component
	{
		/// <summary>
		/// Every Collider here is a sphere with its own radius; in Unity, radius belongs to
		/// SphereCollider.
		/// </summary>
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider that the ray meets within maxDistance; one that holds the origin is
		/// passed over.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider collider in Engine.Colliders())
			{
				Vector3 offset = origin - collider.transform.position;
				float b = Vector3.Dot(offset, direction), c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
				if (c < 0f || b * b < c) continue;
				// The distance maths takes direction as unit length; Unity normalizes it itself.
				float distance = -b - (float)Math.Sqrt(b * b - c);
				if (distance >= 0f && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// The bools as the host shows them, such as "walk=True", for want of an animation.
		public string parameters = "";

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			parameters = string.Join(" ", bools.Select(b => b.Key + "=" + b.Value));
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Sound " + clip.name + " at " + position);
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Material : Object
	{
		public Color color = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
	}

	public static class Resources
	{
		/// <summary>
		/// A blank placeholder material named after the path; nothing else is shipped.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance == typeof(Material) ? new Material { name = path } : null;
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string loadedName;
		internal static int loadedIndex;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<Object, float> timed = new Dictionary<Object, float>();
		static readonly List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string pendingScene;

		/// <summary>
		/// Registers a scene by name and build index; its builder creates the scene's objects.
		/// </summary>
		public static void Register(string name, int index, Action build) => scenes[name] = (index, build);

		/// <summary>
		/// Keeps an object and its children out of the scene, to be instantiated.
		/// </summary>
		public static GameObject Prefab(GameObject obj)
		{
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children) Prefab(child.gameObject);
			return obj;
		}

		/// <summary>
		/// Empties the scene, the objects kept between scenes included, for a new start.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			started.Clear();
			timed.Clear();
			doomed.Clear();
			touching.Clear();
			pendingScene = loadedName = null;
			Time.timeScale = 1f;
			quit = false;
		}

		internal static void Load(string name)
		{
			if (scenes.ContainsKey(name)) pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the build");
		}

		internal static void Destroy(Object obj, float t)
		{
			if (t <= 0f) doomed.Add(obj);
			else timed[obj] = timed.TryGetValue(obj, out float left) ? Math.Min(left, t) : t;
		}

		internal static List<Collider> Colliders() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).ToList();

		/// <summary>
		/// Calls a method of a behaviour by name, private ones included; an exception is logged, as
		/// the engine does, and the frame goes on.
		/// </summary>
		internal static bool Send(MonoBehaviour behaviour, string methodName, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		/// <summary>
		/// Runs one frame of dt seconds of real time.
		/// </summary>
		public static void Step(float dt)
		{
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			foreach (MonoBehaviour behaviour in Live())
				if (started.Add(behaviour)) Send(behaviour, "Start");
			foreach (MonoBehaviour behaviour in Live())
				if (started.Contains(behaviour)) Send(behaviour, "Update");

			var due = invokes.ToList();
			invokes.Clear();
			foreach (var (behaviour, method, time) in due)
				if (time > Time.deltaTime) invokes.Add((behaviour, method, time - Time.deltaTime));
				else if (behaviour) Send(behaviour, method);

			Collide();

			foreach (Object obj in timed.Keys.ToList())
				if ((timed[obj] -= Time.deltaTime) <= 0f)
				{
					timed.Remove(obj);
					doomed.Add(obj);
				}
			if (pendingScene != null) Swap();
			foreach (Object obj in doomed.ToList()) Remove(obj);
			doomed.Clear();
		}

		static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();

		/// <summary>
		/// Sends the trigger and collision messages for each pair of overlapping colliders.
		/// </summary>
		static void Collide()
		{
			// Contacts are checked after Update and the invokes, while Unity sends its physics
			// messages before Update.
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Vector3 offset = a.transform.position - b.transform.position;
					float reach = a.radius + b.radius;
					if (Vector3.Dot(offset, offset) >= reach * reach) continue;
					now.Add((a, b));
					bool first = !touching.Contains((a, b));
					// Only Enter messages and trigger Stay messages are sent here: no
					// OnCollisionStay and no Exit messages, and neither kind needs a Rigidbody,
					// unlike Unity.
					if (a.isTrigger || b.isTrigger)
					{
						if (first) Both(a, b, "OnTriggerEnter", b, a);
						Both(a, b, "OnTriggerStay", b, a);
					}
					else if (first) Both(a, b, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, new Collision { gameObject = a.gameObject });
				}
			touching = now;
		}

		static void Both(Collider a, Collider b, string message, object toA, object toB)
		{
			a.gameObject.Message(message, toA);
			b.gameObject.Message(message, toB);
		}

		static void Swap()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject obj in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(obj);
			touching.Clear();
			loadedName = scene;
			loadedIndex = scenes[scene].index;
			scenes[scene].build();
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
			foreach (Component part in gameObject.components) part.destroyed = true;
			objects.Remove(gameObject);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only innerFollow's using needs this namespace; nothing in it is called.
	/// </summary>
	public static class SceneManager
	{
	}
}

// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts,
// the other stand-ins and the host call, and a frame loop (Engine) that the host drives. No renderer;
// no physics beyond Physics.Raycast.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The host's part. A frame runs the scripts, then its length passes in scaled time, then what is due runs.
	public static class Engine {
		public static readonly List<GameObject> Objects = new();
		public static string[] Scenes;
		public static string LevelToLoad; // asked for by Application.LoadLevel, for the host to open
		internal static readonly List<Pending> pending = new();
		public static readonly HashSet<KeyCode> Keys = new(); // pressed for the next frame
		internal static double time;
		internal static int frame;

		public static void Open(string scene)
		{
			Objects.Clear();
			pending.Clear();
			LevelToLoad = null;
			Application.loadedLevel = System.Array.IndexOf(Scenes, scene);
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (var script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start", null);
			}
			foreach (var script in Scripts())
				script.Call("Update", null);
			// FixedUpdate runs once a frame, after Update, and not while timeScale is 0; Unity
			// runs it at its fixed step, before Update, as often as scaled time needs.
			if (Time.timeScale > 0)
				foreach (var script in Scripts())
					script.Call("FixedUpdate", null);
			time += Time.deltaTime;
			foreach (var due in pending.ToArray())
				if (pending.Contains(due) && frame >= due.frame && time + 1e-4 >= due.time)
					due.Run();
			Keys.Clear();
		}

		static List<MonoBehaviour> Scripts() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
	}

	// An Invoke (repeating when rate is above 0) or a coroutine, due at a scaled time and frame.
	class Pending {
		public MonoBehaviour owner;
		public IEnumerator routine;
		public string method;
		public float rate;
		public double time;
		public int frame;

		public void Run()
		{
			if (routine == null)
			{
				if (rate > 0)
					time += rate;
				else
					Engine.pending.Remove(this);
				owner.Call(method, null);
			}
			else if (routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				time = Engine.time + (wait == null ? 0 : wait.seconds);
				frame = Engine.frame + 1;
			}
			else
				Engine.pending.Remove(this);
		}
	}

	public class Object {
		public string name;
		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

		/// <summary>
		/// The copy gets only the name with (Clone), the tag, position and rotation, with no
		/// components or children, where Unity clones those too.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes at once and only a GameObject, so a component passed removes nothing; Unity
		/// destroys components too, after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) => Engine.Objects.Remove(obj as GameObject);
		public static T FindObjectOfType<T>() => Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable runs, where Unity calls them.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is called even on an inactive object, where Unity waits until the object is
			// made active.
			var component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake", null);
			return component;
		}

		/// <summary>
		/// Reaches every script, on an active object or not, and silently skips a method none has;
		/// Unity sends nothing to an inactive object and by default logs an error when no script
		/// receives it.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Collider : Component { }

	public class Animator : Component {
		public string trigger; // the last one set
		public void SetTrigger(string name) => trigger = name;
	}

	public class StateMachineBehaviour { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new();
		/// <summary>
		/// Only records the child; its position and activity don't follow the parent, unlike Unity.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform GetChild(int index) => children[index];
		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// The method, public or not, with the value when it takes one.
		internal object Call(string method, object value)
		{
			var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return found?.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void StartCoroutine(string method, object value = null) => StartCoroutine((IEnumerator)Call(method, value));

		public void StartCoroutine(IEnumerator routine)
		{
			var entry = new Pending { owner = this, routine = routine };
			Engine.pending.Add(entry);
			entry.Run();
		}

		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeatRate) => Engine.pending.Add(new Pending { owner = this, method = method, time = Engine.time + time, rate = repeatRate });
		public void CancelInvoke(string method) => Engine.pending.RemoveAll(p => p.owner == this && p.method == method);
		public static void print(object message) => Debug.Log(message);
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * System.MathF.PI / 360, scale = System.MathF.Sin(half) / System.MathF.Sqrt(Vector3.Dot(axis, axis));
			return new Quaternion { x = axis.x * scale, y = axis.y * scale, z = axis.z * scale, w = System.MathF.Cos(half) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion {
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var turned = q * new Quaternion { x = v.x, y = v.y, z = v.z } * new Quaternion { x = -q.x, y = -q.y, z = -q.z, w = q.w };
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Color {
		/// <summary>
		/// Left at all zeros, where Unity's Color.red is opaque red.
		/// </summary>
		public static readonly Color red;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Physics {
		// The nearest collider whose position lies ahead of the origin, within maxDistance along the ray
		// and 0.5 of it: not the caster's own at the origin, as a ray that starts inside one doesn't see it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach (var o in Engine.Objects.Where(o => o.activeSelf && o.GetComponent<Collider>() != null))
			{
				var offset = o.transform.position - origin;
				float along = Vector3.Dot(offset, direction);
				var aside = offset - direction * along;
				if (along > 0 && along <= maxDistance && Vector3.Dot(aside, aside) <= 0.25f)
				{
					maxDistance = along;
					hit.collider = o.GetComponent<Collider>();
				}
			}
			return hit.collider != null;
		}
	}

	// Kept in memory for the process; the host may read and clear Ints.
	public static class PlayerPrefs {
		public static readonly Dictionary<string, int> Ints = new();
		public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Ints[key] = value;
	}

	public enum RuntimePlatform { Android, WindowsEditor, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) => Engine.LevelToLoad = name;
		public static void LoadLevel(int index) => Engine.LevelToLoad = Engine.Scenes[index];
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
	}

	public static class Time {
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	public static class Resources {
		// Resources/<path>.prefab beside the library, as an object not in the scene.
		public static GameObject Load(string path)
		{
			if (!File.Exists(Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", path + ".prefab")))
				return null;
			var prefab = new GameObject(path);
			Engine.Objects.Remove(prefab);
			return prefab;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);

		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}

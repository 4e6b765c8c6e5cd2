// Stand-in for the game engine: time, input, saves, audio, animation, cameras, physics, navigation,
// UI and scenes, each with only the members that src/ and its host call. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>Axis values, set by the host.</summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>The state last played.</summary>
		public string state;
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
		public void Play(string stateName) { state = stateName; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main {
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Renderer : Behaviour { public Material material; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Rigidbody : Component { public Vector3 velocity; }

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position - Half; } }
		internal Vector3 Max { get { return transform.position + Half; } }
		Vector3 Half { get { var s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Behaviour
	{
		// Moves by the horizontal speed per second of scaled time.
		public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; }
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
		public bool updateRotation = true;

		// Goes straight for the destination.
		internal void Move()
		{
			if (!Engine.Live(this)) return;
			var d = destination - transform.position;
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
			if (updateRotation && d.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	/// <summary>Axis-aligned boxes: rigidbodies move, triggers fire, rays hit.</summary>
	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Simulate()
		{
			// Rigidbodies move by velocity only, with no gravity, drag or solid collisions.
			// Unity's default rigidbody falls under gravity and is stopped by colliders.
			foreach (var r in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r).ToArray())
				r.transform.position += r.velocity * Time.deltaTime;
			var cols = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++) {
					Collider a = cols[i], b = cols[j];
					// Here any pair with a trigger counts, even when neither object has a
					// rigidbody, whereas Unity sends trigger messages only when one of the two
					// carries a rigidbody. OnTriggerExit is never sent.
					if (!(a.isTrigger || b.isTrigger) || !Engine.Live(a) || !Engine.Live(b) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) { Engine.Send(a.gameObject, "OnTriggerEnter", b); Engine.Send(b.gameObject, "OnTriggerEnter", a); }
					Engine.Send(a.gameObject, "OnTriggerStay", b);
					Engine.Send(b.gameObject, "OnTriggerStay", a);
				}
			touching = now;
		}

		static Collider[] Colliders() { return Engine.objects.SelectMany(o => o.components).OfType<Collider>().Where(Engine.Live).ToArray(); }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0 = a.Min, a1 = a.Max, b0 = b.Min, b1 = b.Max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}

		/// <summary>The nearest box that the ray enters; boxes that hold the origin are passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			var d = direction.normalized;
			foreach (var c in Colliders()) {
				float near = float.MinValue, far = float.MaxValue;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++) {
					if (Math.Abs(v[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return !(hitInfo.collider is null);
		}
	}

	public class AsyncOperation
	{
		internal int index;
		internal bool async;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Sprite sprite; public float fillAmount = 1; }
	public class Slider : Behaviour { public float value; }

	public class Scrollbar : Behaviour
	{
		public class ScrollEvent
		{
			readonly List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener(Action<float> call) { listeners.Add(call); }
			public void Invoke(float value) { foreach (var l in listeners.ToArray()) l(value); }
		}

		float current;
		public readonly ScrollEvent onValueChanged = new ScrollEvent();
		// A change of value raises onValueChanged.
		public float value {
			get { return current; }
			set {
				value = Mathf.Clamp(value, 0, 1);
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>Loads take effect at the next frame step; an asynchronous one a step later.</summary>
	public static class SceneManager
	{
		/// <summary>Scene names by build index, set by the host.</summary>
		public static string[] buildList = new string[0];
		/// <summary>Raised once the old scene is gone, for the host to build the new one.</summary>
		public static event Action<Scene> sceneLoaded;
		static Scene active;
		static AsyncOperation pending;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(buildList, sceneName)); }
		public static void LoadScene(int sceneBuildIndex) { pending = new AsyncOperation { index = sceneBuildIndex }; }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			pending.async = true;
			return pending;
		}

		internal static void Reset()
		{
			active = new Scene();
			pending = null;
		}

		internal static void Advance()
		{
			var op = pending;
			if (op == null) return;
			// An asynchronous load sits at 0.9 for one step and then completes. Unity's progress
			// rises over several frames.
			if (op.async && op.progress < 0.9f) { op.progress = 0.9f; return; }
			pending = null;
			Engine.Clear();
			active = new Scene { name = buildList[op.index], buildIndex = op.index };
			Engine.loading = true;
			try { sceneLoaded?.Invoke(active); }
			finally { Engine.loading = false; }
			foreach (var g in Engine.objects.ToArray()) if (g.transform.parent is null) Engine.Activate(g);
			op.progress = 1;
			op.isDone = true;
		}
	}
}

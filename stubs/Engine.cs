// Stand-in for the game engine: objects, components, messages and the frame loop, written from
// what src/ calls and what a host needs to run it. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object b && this == b; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Here the object is destroyed at once and no OnDisable or OnDestroy is sent. In Unity
		/// destruction waits until the end of the current frame and both messages are sent.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			foreach (var t in g.transform.children.ToArray()) Destroy(t.gameObject);
			foreach (var k in g.components) k.destroyed = true;
			g.transform.up?.children.Remove(g.transform);
			Engine.objects.Remove(g);
		}

		// Copies a GameObject with its components and scale; children are not copied.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original works here, and each component is copied field by field
			// with references left as they are. Unity also accepts a component and copies the
			// children too.
			var from = original as GameObject;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(k);
			}
			if (copy.activeInHierarchy) Engine.Activate(copy);
			return copy as T;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.up is null || transform.up.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>()
		{
			var c = GetComponent<T>();
			foreach (var t in transform.children) if (c == null) c = t.GetComponentInChildren<T>();
			return c;
		}

		// Sends the message to every behaviour of this object and of its parents.
		public void SendMessageUpwards(string method)
		{
			// A message that no behaviour receives is passed over silently here. Unity's default
			// option logs an error when the message has no receiver.
			for (var t = transform; t; t = t.parent) Engine.Send(t.gameObject, method);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				bool was = on;
				on = value;
				if (!was && value && gameObject.activeInHierarchy) Engine.Wake(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.now + time }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => ReferenceEquals(p.owner, this)); }

		// Runs up to the first yield now, then one step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			// The yielded value is ignored, so every yield waits exactly one frame. Unity would
			// honour a wait instruction such as WaitForSeconds.
			if (routine.MoveNext()) Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>The host's side of the stand-in: frame steps and a fresh world.</summary>
	public static class Engine
	{
		internal class Call { public MonoBehaviour owner; public string method; public double due; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static double now;
		internal static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the world: no objects, saved values, pending loads or paused time.</summary>
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.axes.Clear();
			SceneManager.Reset();
		}

		internal static void Clear()
		{
			foreach (var g in objects.ToArray()) Object.Destroy(g);
			invokes.Clear();
			routines.Clear();
			Physics.touching.Clear();
		}

		/// <summary>Runs frames of the given length: load, physics, Start, Update, Invokes, coroutines, agents.</summary>
		public static void Step(float seconds, int frames = 1)
		{
			for (int f = 0; f < frames; f++) {
				SceneManager.Advance();
				Time.deltaTime = seconds * Time.timeScale;
				now += Time.deltaTime;
				if (Time.timeScale > 0) Physics.Simulate();
				var all = objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>().ToArray();
				foreach (var b in all) if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
				foreach (var b in all) if (b.started && Live(b)) Send(b, "Update");
				foreach (var p in invokes.ToArray())
					if (p.due <= now + 1e-6 && invokes.Remove(p) && !p.owner.destroyed) Send(p.owner, p.method, null, true);
				foreach (var r in routines.ToArray())
					if (!Live(r.Key) || !Run(() => r.Value.MoveNext())) routines.Remove(r);
				foreach (var a in objects.ToArray().SelectMany(o => o.components).OfType<NavMeshAgent>().ToArray()) a.Move();
			}
		}

		internal static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// Awake once, when the object is first active; OnEnable at each activation or enabling.
		internal static void Wake(Component c)
		{
			if (loading || !(c is MonoBehaviour b) || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (Live(b)) Send(b, "OnEnable");
		}

		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray()) Wake(c);
			foreach (var t in g.transform.children.ToArray()) Activate(t.gameObject);
		}

		internal static void Send(GameObject g, string method, object arg = null)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) if (Live(b)) Send(b, method, arg);
		}

		// Finds the message by name, private ones included; what it throws is logged and the frame goes on.
		internal static void Send(MonoBehaviour b, string method, object arg = null, bool required = false)
		{
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				if (required) Debug.Log("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			Run(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) != null);
		}

		static bool Run(Func<bool> f)
		{
			try { return f(); }
			catch (Exception e) { Debug.Log(e is TargetInvocationException ? e.InnerException : e); return false; }
		}
	}
}

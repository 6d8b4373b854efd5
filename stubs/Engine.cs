// Stand-in for the Unity engine (4.x API), not the engine itself: written from the calls that src/ and
// example/ make. Objects, activation, lifecycle, coroutines, Invoke and scene loads; the host drives it
// through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: scenes, the frame loop and a fresh state.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>Scaled game time in seconds, and the frames run.</summary>
		internal static double now, fixedNow;
		internal static int frameCount;
		internal static string pending;
		static bool building;

		public static void Register(string scene, Action build) { scenes[scene] = build; }
		internal static bool HasScene(string scene) { return scenes.ContainsKey(scene); }

		/// <summary>Destroys every object and clears time, input and loads; the scenes stay registered.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			now = fixedNow = 0; frameCount = 0; Time.timeScale = 1; pending = null;
			Application.loadedLevelName = ""; Application.reachability = null;
			Input.acceleration = Vector3.zero; Input.keys.Clear(); InAppBilling.paid = false;
		}

		public static IEnumerable<GameObject> Roots() { return objects.Where(g => g.transform.parent == null).ToList(); }
		public static GameObject FindAny(string name) { return objects.FirstOrDefault(g => g.name == name); }
		public static IEnumerable<KeyValuePair<string, int>> Prefs() { return PlayerPrefs.All.OrderBy(p => p.Key); }

		/// <summary>Loads a scene at once, as the engine does for the first one.</summary>
		public static void LoadNow(string scene)
		{
			pending = null;
			foreach (var g in Roots().Where(g => !g.keep)) Object.Destroy(g);
			Console.WriteLine("[scene " + scene + "]");
			Application.loadedLevelName = scene;
			int first = objects.Count;
			building = true;
			try { scenes[scene](); } finally { building = false; }
			foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToList()) Wake(g);
		}

		/// <summary>One frame of 1/60 s: Start, fixed steps, Update, coroutines and Invokes, then a pending load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			foreach (var b in Live().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			while (fixedNow + Time.fixedDeltaTime <= now + 1e-9)
			{
				fixedNow += Time.fixedDeltaTime;
				foreach (var b in Live().Where(b => b.started)) Call(b, "FixedUpdate");
				foreach (var r in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList()) r.Step(Time.fixedDeltaTime);
			}
			foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
			foreach (var co in coroutines.ToList())
				if (!co.done && co.frame != frameCount && now + 1e-9 >= co.resumeAt) Step(co);
			coroutines.RemoveAll(c => c.done);
			foreach (var i in invokes.Where(i => now + 1e-9 >= i.at).OrderBy(i => i.at).ToList())
				if (invokes.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method);
			Input.keys.Clear();
			if (pending != null) LoadNow(pending);
		}

		static List<MonoBehaviour> Live() { return behaviours.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList(); }

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		internal static void Added(Component c)
		{
			var m = c as MonoBehaviour;
			if (m == null) return;
			behaviours.Add(m);
			if (!building && c.gameObject.activeInHierarchy) WakeOne(m);
		}

		/// <summary>Awake (once) and OnEnable for the scripts of an object that has become active, then its children.</summary>
		internal static void Wake(GameObject g)
		{
			if (building || !g.activeInHierarchy) return;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) WakeOne(m);
			foreach (var t in g.transform.children.ToList()) Wake(t.gameObject);
		}

		static void WakeOne(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		/// <summary>Stops the coroutines of scripts that are no longer active or alive, and forgets dead scripts.</summary>
		internal static void Sweep()
		{
			foreach (var co in coroutines) if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
			invokes.RemoveAll(i => i.owner.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		internal static MethodInfo Method(Type t, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((t, name), out m))
			{
				for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(t, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a method by name, private ones included, with the value if it takes one.</summary>
		internal static bool Call(object target, string name, object value = null)
		{
			var m = Method(target.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which) { foreach (var co in coroutines.Where(which)) co.done = true; }

		static void Step(Coroutine co)
		{
			co.frame = frameCount;
			try { if (!co.routine.MoveNext()) { co.done = true; return; } }
			catch (Exception e) { co.done = true; Debug.LogError(e); return; }
			var wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait == null ? 0 : now + wait.seconds;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, now + time)); }
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && i.method == method); }

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// The object is destroyed at once and no OnDisable or OnDestroy is called; Unity waits
		/// until the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			var g = o as GameObject;
			if (g == null) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			else
			{
				foreach (var d in Engine.Tree(g).ToList()) { d.destroyed = true; foreach (var c in d.components) c.destroyed = true; }
				g.transform.parent = null;
			}
			Engine.Sweep();
		}

		public static void DontDestroyOnLoad(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.gameObject;
			if (g) g.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Only a GameObject can be cloned here, and any other Object fails the cast; Unity also
		/// clones components and assets.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var g = ((GameObject)original).Clone(null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Wake(g);
			return g;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (value && !was) Engine.Wake(this);
			// Turning an object off only stops coroutines here; Unity also calls OnDisable on its
			// enabled scripts.
			if (!value && was) Engine.Sweep();
		}

		/// <summary>
		/// The whole name must match; Unity also accepts a path such as Parent/Child.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentsInChildren(typeof(T)).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type)
		{
			return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the method on every script of this object, private ones included.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(m, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Clone(Transform parent)
		{
			var g = new GameObject(name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var copy = c.Copy();
				g.Attach(copy);
				Engine.Added(copy);
			}
			foreach (var t in transform.children.ToList()) t.gameObject.Clone(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }

		/// <summary>The component's state in one line, for the host's show.</summary>
		public virtual string State() { return GetType().Name; }

		internal Component Copy()
		{
			// MemberwiseClone copies fields as they are, so a reference to another component or
			// child still points into the original; Unity redirects references inside the cloned
			// hierarchy to the copies.
			var c = (Component)MemberwiseClone();
			var m = c as MonoBehaviour;
			if (m != null) m.awoken = m.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				var m = this as MonoBehaviour;
				// Disabling a script calls no OnDisable here, unlike Unity.
				if (value && m != null && m.awoken && gameObject.activeInHierarchy) Engine.Call(m, "OnEnable");
			}
		}
		public override string State() { return GetType().Name + (on ? "" : " (disabled)"); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, value == null ? null : new[] { value });
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == this && c.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return up; }
			// Setting parent keeps the local position, rotation and scale, so the world placement
			// changes; Unity's parent setter keeps the world placement instead.
			set { if (up != null) up.children.Remove(this); up = value; if (value != null) value.children.Add(this); }
		}
		public Transform root { get { return up == null ? this : up.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return up == null ? m : up.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z);
				var m = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, s) * Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one) * Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return up == null ? m : m * up.worldToLocalMatrix;
			}
		}
		public Vector3 position
		{
			get { return up == null ? localPosition : up.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = up == null ? value : up.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public override string State()
		{
			var parts = new List<string>();
			if (localPosition != Vector3.zero) parts.Add("at " + localPosition);
			if (localRotation != Quaternion.identity) parts.Add("turned " + localEulerAngles);
			if (localScale != Vector3.one) parts.Add("scale " + localScale);
			return parts.Count == 0 ? null : string.Join(" ", parts);
		}
	}
}

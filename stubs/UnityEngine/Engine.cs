// Stand-in for the Unity engine's player loop: scenes, frames, coroutines, Invoke, Destroy,
// trigger contacts and input. The example program drives it as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives scenes frame by frame in place of Unity's player loop. Each Frame advances time by
	/// frameStep times Time.timeScale, moves queued key presses into keysDown, and calls Awake,
	/// Start and Update. It then steps coroutines, runs due Invoke calls, calls LateUpdate and
	/// carries out due destroys.
	/// </summary>
	public static class Engine
	{
		/// <summary>Each frame advances time by this step, in seconds, times Time.timeScale.</summary>
		public static float frameStep = 0.02f;

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Component> components = new List<Component> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Delayed> invokes = new List<Delayed> ();
		static List<Delayed> destroys = new List<Delayed> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static string activeScene = "";
		internal static double time;
		internal static float deltaTime, unscaledTime;
		static int frame;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> (), keysNext = new HashSet<KeyCode> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double resumeAt;
			public int frame;
		}

		internal class Delayed
		{
			public Object target;
			public string method;
			public double at;
			public Delayed (Object target, string method, double at) { this.target = target; this.method = method; this.at = at; }
		}

		/// <summary>Registers the builder that makes a scene's objects when the scene is loaded.</summary>
		public static void RegisterScene (string name, Action build) { scenes[name] = build; }

		public static void LoadScene (string name)
		{
			if (!scenes.TryGetValue (name, out Action build)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToList ())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow (go);
			Compact ();
			activeScene = name;
			build ();
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
		public static GameObject KeepAsPrefab (GameObject go)
		{
			go.isPrefab = true;
			objects.Remove (go);
			foreach (Component c in go.components) components.Remove (c);
			foreach (Transform child in go.transform.children) KeepAsPrefab (child.gameObject);
			return go;
		}

		/// <summary>Empties the scene, kept objects included, and restarts time.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToList ()) DestroyNow (go);
			Compact ();
			routines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			keysNext.Clear ();
			keysDown.Clear ();
			time = 0;
			unscaledTime = 0;
			Time.timeScale = 1f;
			activeScene = "";
		}

		/// <summary>The Android back button: Input.GetKeyDown(KeyCode.Escape) is true next frame.</summary>
		public static void PressBack () { keysNext.Add (KeyCode.Escape); }

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void SetPaused (bool paused)
		{
			foreach (GameObject go in objects.ToList ()) Send (go, "OnApplicationPause", paused);
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frameStep); i > 0; i--) Frame ();
		}

		public static void Frame ()
		{
			frame++;
			deltaTime = frameStep * Time.timeScale;
			time += deltaTime;
			unscaledTime += frameStep;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode> ();

			List<MonoBehaviour> scripts = components.OfType<MonoBehaviour> ().ToList ();
			// Unity calls Awake as soon as an active object or component is made. Here Awake waits
			// for the next Frame, so a test must run a frame before Awake or Start has happened.
			foreach (MonoBehaviour s in scripts)
				if (!s.awoken && !s.destroyed && s.gameObject.activeInHierarchy) { s.awoken = true; Call (s, "Awake"); }
			foreach (MonoBehaviour s in scripts)
				if (s.awoken && !s.started && Runs (s)) { s.started = true; Call (s, "Start"); }

			Physics ();
			foreach (MonoBehaviour s in scripts)
				if (s.started && Runs (s)) Call (s, "Update");

			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (routines.Contains (r) && r.frame != frame && time >= r.resumeAt - 1e-6) Advance (r);
			}
			foreach (Delayed d in Due (invokes))
				if (d.target) Call ((MonoBehaviour)d.target, d.method);

			foreach (MonoBehaviour s in scripts)
				if (s.started && Runs (s)) Call (s, "LateUpdate");
			foreach (Delayed d in Due (destroys)) DestroyNow (d.target);
			Compact ();
		}

		static bool Runs (MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy; }

		static List<Delayed> Due (List<Delayed> list)
		{
			List<Delayed> due = list.Where (d => time >= d.at - 1e-6).ToList ();
			list.RemoveAll (due.Contains);
			return due;
		}

		/// <summary>
		/// Colliders are boxes of their size around their transform's position. A CharacterController
		/// that comes to overlap a collider sends OnTriggerEnter to the collider's scripts.
		/// </summary>
		static void Physics ()
		{
			// Unity also sends OnTriggerEnter to the moving object's own scripts, and it sends
			// OnTriggerStay and OnTriggerExit. This stub sends only OnTriggerEnter, only to the
			// collider's object, and only for a CharacterController against other colliders.
			List<CharacterController> controllers = components.OfType<CharacterController> ().Where (Live).ToList ();
			List<Collider> colliders = components.OfType<Collider> ().Where (c => !(c is CharacterController)).ToList ();
			foreach (CharacterController cc in controllers) {
				foreach (Collider col in colliders) {
					if (!Live (col) || !Overlap (cc, col)) touching.Remove ((cc, col));
					else if (touching.Add ((cc, col))) Send (col.gameObject, "OnTriggerEnter", cc);
				}
			}
		}

		static bool Live (Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Mathf.Abs (d.x) * 2 < a.size.x + b.size.x && Mathf.Abs (d.y) * 2 < a.size.y + b.size.y && Mathf.Abs (d.z) * 2 < a.size.z + b.size.z;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine };
			routines.Add (r);
			Advance (r);
			return new Coroutine ();
		}

		static void Advance (Routine r)
		{
			bool more = false;
			try { more = r.routine.MoveNext (); }
			catch (Exception e) { Console.Error.WriteLine (e); }
			if (!more) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			r.resumeAt = r.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj) destroys.Add (new Delayed (obj, null, time + t));
		}

		static void DestroyNow (Object obj)
		{
			// Unlike Unity, no OnDisable or OnDestroy is called on the scripts being destroyed.
			if (!obj) return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList ()) DestroyNow (child.gameObject);
				go.transform.SetParentKeepLocal (null);
				foreach (Component c in go.components) c.destroyed = true;
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
		}

		static void Compact ()
		{
			objects.RemoveAll (o => o.destroyed);
			components.RemoveAll (c => c.destroyed);
			touching.RemoveWhere (p => p.Item1.destroyed || p.Item2.destroyed);
		}

		/// <summary>Calls the method on each of the object's scripts that has it, as SendMessage does.</summary>
		public static void Send (GameObject go, string method, params object[] args)
		{
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour> ().ToList ())
				if (!Call (s, method, args) && args.Length > 0) Call (s, method);
		}

		static bool Call (MonoBehaviour s, string method, params object[] args)
		{
			MethodInfo m = FindMethod (s.GetType (), method, args.Length);
			if (m == null) return false;
			ParameterInfo[] parameters = m.GetParameters ();
			for (int i = 0; i < args.Length; i++)
				if (!parameters[i].ParameterType.IsInstanceOfType (args[i]) && args[i] is IConvertible)
					args[i] = Convert.ChangeType (args[i], parameters[i].ParameterType);
			try { m.Invoke (s, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine (e.InnerException); }
			return true;
		}

		internal static MethodInfo FindMethod (Type type, string name, int parameterCount)
		{
			if (methods.TryGetValue ((type, name, parameterCount), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				found = t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == parameterCount);
			return methods[(type, name, parameterCount)] = found;
		}

		/// <summary>
		/// Copies an object with its children and components. References that pointed inside the
		/// original point at the copy's parts.
		/// </summary>
		internal static T Clone<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Component> copies = new List<Component> ();
			GameObject root = CopyTree (source, null, map, copies);
			root.name = source.name + "(Clone)";
			foreach (Component c in copies.Where (c => !(c is Transform))) {
				for (Type t = c.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						object value = f.GetValue (c);
						if (value is Object o && map.ContainsKey (o)) f.SetValue (c, map[o]);
						else if (value is Array a && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
							Array copy = (Array)a.Clone ();
							for (int i = 0; i < copy.Length; i++)
								if (copy.GetValue (i) is Object e && map.ContainsKey (e)) copy.SetValue (map[e], i);
							f.SetValue (c, copy);
						}
					}
				}
			}
			return (T)map[original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject go = new GameObject { name = source.name, tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			map[source] = go;
			foreach (Component c in source.components) {
				Component copy = (Component)c.ShallowCopy ();
				copy.Cloned ();
				if (copy is MonoBehaviour m) m.awoken = m.started = false;
				if (copy is Transform t) go.transform = t;
				go.Attach (copy);
				map[c] = copy;
				copies.Add (copy);
			}
			go.transform.SetParentKeepLocal (parent);
			foreach (Transform child in source.transform.children) CopyTree (child.gameObject, go.transform, map, copies);
			return go;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledTime { get { return Engine.unscaledTime; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.keysDown.Contains (key); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Engine.LoadScene (sceneName); }
		public static Scene GetActiveScene () { return new Scene { name = Engine.activeScene }; }
	}
}

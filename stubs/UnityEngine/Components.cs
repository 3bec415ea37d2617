// Stand-in for the Unity engine's built-in components and services (UnityEngine): animation,
// audio, colliders, meshes, attributes, logging, layers, PlayerPrefs and the Android bridge.
// Nothing is drawn or heard: components keep the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Records the state played and the parameters set.</summary>
	public class Animator : Behaviour
	{
		string state = "";
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void Play (string stateName) { state = stateName; }
		public void SetBool (string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// The trigger stays true here, whereas Unity resets a trigger once a transition uses it.
		/// </summary>
		public void SetTrigger (string name) { parameters[name] = true; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo (state); }

		protected internal override void Cloned () { parameters = new Dictionary<string, bool> (parameters); }
	}

	public struct AnimatorStateInfo
	{
		string state;
		public AnimatorStateInfo (string state) { this.state = state; }
		public bool IsName (string name) { return state == name; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = clip != null; }
		public void Stop () { isPlaying = false; }
	}

	/// <summary>A box of size around its transform's position.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity's Collider is abstract and has no size (BoxCollider has one); here
		/// AddComponent&lt;Collider&gt; gives a box directly.
		/// </summary>
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	/// <summary>Moves its transform; the ground is the plane y = 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Unlike Unity's, this Move ignores every other collider: only the ground plane stops the
		/// motion, clamping y to 0.
		/// </summary>
		public void Move (Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded) p.y = 0f;
			transform.position = p;
		}
	}

	public class ParticleSystem : Component {}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		List<int[]> subMeshes = new List<int[]> ();
		public Vector3[] normals = new Vector3[0];

		public int subMeshCount { get { return subMeshes.Count; } }
		public int[] GetTriangles (int submesh) { return (int[])subMeshes[submesh].Clone (); }

		public void SetTriangles (int[] triangles, int submesh)
		{
			while (subMeshes.Count <= submesh) subMeshes.Add (new int[0]);
			subMeshes[submesh] = (int[])triangles.Clone ();
		}
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) {}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) {}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	public static class LayerMask
	{
		/// <summary>
		/// A fixed table stands in for the project's layer settings, where Unity takes its layer
		/// names from.
		/// </summary>
		static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "AI" };

		public static int NameToLayer (string layerName) { return layerName == "" ? -1 : Array.IndexOf (layers, layerName); }
	}

	/// <summary>Kept in one plain text file in the user's application-data folder, a key and value a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		static Dictionary<string, string> Values ()
		{
			if (values == null) {
				path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Game", "PlayerPrefs.txt");
				values = File.Exists (path)
					? File.ReadAllLines (path).Select (l => l.Split ('\t', 2)).Where (p => p.Length == 2).ToDictionary (p => p[0], p => p[1])
					: new Dictionary<string, string> ();
			}
			return values;
		}

		static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllLines (path, values.Select (p => p.Key + "\t" + p.Value));
		}

		public static int GetInt (string key, int defaultValue = 0) { return Values ().TryGetValue (key, out string v) ? int.Parse (v) : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return Values ().TryGetValue (key, out string v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity writes PlayerPrefs on
		/// PlayerPrefs.Save or on quit.
		/// </summary>
		public static void SetString (string key, string value)
		{
			Values ()[key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Values ().Clear ();
			Save ();
		}
	}

	/// <summary>
	/// Reaches "Java" classes: the C# class whose full name is the Java class name, its static or
	/// instance members found by name and argument count. Object results come back wrapped.
	/// </summary>
	public class AndroidJavaObject
	{
		protected Type javaClass;
		protected object instance;

		internal AndroidJavaObject (Type javaClass, object instance) { this.javaClass = javaClass; this.instance = instance; }

		protected static Type FindClass (string className)
		{
			return AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).First (t => t != null);
		}

		public void Call (string methodName, params object[] args) { Invoke (instance, methodName, args); }
		public T CallStatic<T> (string methodName, params object[] args) { return Wrap<T> (Invoke (null, methodName, args)); }

		public T GetStatic<T> (string fieldName)
		{
			FieldInfo f = javaClass.GetField (fieldName, BindingFlags.Public | BindingFlags.Static);
			return Wrap<T> (f != null ? f.GetValue (null) : javaClass.GetProperty (fieldName).GetValue (null));
		}

		object Invoke (object target, string methodName, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo m = javaClass.GetMethods (flags).First (x => x.Name == methodName && x.GetParameters ().Length == args.Length);
			return m.Invoke (target, Unwrap (args));
		}

		static object[] Unwrap (object[] args)
		{
			return args.Select (a => a is AndroidJavaObject j ? j.instance : a).ToArray ();
		}

		static T Wrap<T> (object value)
		{
			if (typeof (T) == typeof (AndroidJavaObject)) return value == null ? default (T) : (T)(object)new AndroidJavaObject (value.GetType (), value);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (FindClass (className), null) {}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Behaviour
	{
		public string text = "";
	}
}

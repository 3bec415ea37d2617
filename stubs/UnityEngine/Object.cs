// Stand-in for the Unity engine (UnityEngine), which is not available here: the objects,
// components and transforms that the game's scripts use. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity objects as plain C# objects held in Engine's lists. A destroyed flag makes them
	/// compare equal to null. GameObjects own their components and a Transform, and a Transform
	/// derives its world position and rotation from its parent chain.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override string ToString () { return name; }

		public static void Destroy (Object obj, float t = 0f) { Engine.Destroy (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			Transform root = go.transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.components.OfType<T> ().Where (c => !c.destroyed && (c as Component).gameObject.activeInHierarchy).ToArray ();
		}

		public static T Instantiate<T> (T original, Transform parent, bool worldPositionStays) where T : Object
		{
			T copy = Engine.Clone (original);
			Transform t = CopyTransform (copy);
			Vector3 position = t.position;
			Quaternion rotation = t.rotation;
			t.parent = parent;
			if (worldPositionStays) { t.position = position; t.rotation = rotation; }
			else { t.localPosition = position; t.localRotation = rotation; }
			return copy;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
		{
			T copy = Engine.Clone (original);
			Transform t = CopyTransform (copy);
			t.parent = parent;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static Transform CopyTransform (Object copy)
		{
			return copy is GameObject go ? go.transform : ((Component)copy).transform;
		}

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true, keptOnLoad, isPrefab;
		public int layer;
		public string tag = "Untagged";

		public Transform transform { get; internal set; }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add (this);
			Type transformType = components.FirstOrDefault (t => typeof (Transform).IsAssignableFrom (t)) ?? typeof (Transform);
			transform = (Transform)AddComponent (transformType);
			foreach (Type t in components.Where (t => t != transformType)) AddComponent (t);
		}

		internal GameObject () { Engine.objects.Add (this); }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, changing the active state calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) { activeSelfValue = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			// Unity makes components itself, private constructors included.
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (!isPrefab) Engine.components.Add (c);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> (GetComponents<T> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		/// <summary>
		/// Unity's SendMessage logs an error when no script has the method; Engine.Send then does
		/// nothing.
		/// </summary>
		public void SendMessage (string methodName) { Engine.Send (this, methodName); }
		public void SendMessage (string methodName, object value) { Engine.Send (this, methodName, value); }

		/// <summary>
		/// Unity's Find also accepts a path with slashes; here the whole name must match.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }

		// Called on a copy made by Instantiate, to unshare what the shallow copy shares.
		protected internal virtual void Cloned () {}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here. Unlike Unity's enabled property, setting it calls no
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Engine.FindMethod (GetType (), methodName, 0).Invoke (this, null));
		}

		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Delayed (this, methodName, Engine.time + time)); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class Coroutine {}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle); }
		public void Rotate (Vector3 eulers) { Rotate (eulers.x, eulers.y, eulers.z); }

		public Transform GetChild (int index) { return children[index]; }
		public Transform Find (string n) { return children.FirstOrDefault (c => c.name == n); }

		public void SetAsLastSibling ()
		{
			if (parent == null) return;
			parent.children.Remove (this);
			parent.children.Add (this);
		}

		internal void SetParentKeepLocal (Transform newParent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
		}

		protected internal override void Cloned ()
		{
			parentTransform = null;
			children = new List<Transform> ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}

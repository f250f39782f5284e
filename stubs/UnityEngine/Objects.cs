// A stand-in for the Unity engine, which cannot run here: objects, components, the hierarchy,
// Instantiate and Destroy, written from how the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return this == (o as Object); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		/// <summary>
		/// Returns the bare name here, unlike Unity, which appends the type in brackets, as in
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name; }

		/// <summary>Takes effect at the end of the frame; a component goes alone, a GameObject with its children.</summary>
		public static void Destroy (Object obj) { if (!IsNull (obj)) Engine.pendingDestroy.Add (obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.sceneName = Engine.DontDestroyScene;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone (original, position, rotation); }
		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone (original, position, rotation); }
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal string sceneName;
		[NonSerialized] internal bool inScene;
		[NonSerialized] bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			sceneName = Engine.SceneBeingMade;
			inScene = true;
			Engine.objects.Add (this);
		}
		internal GameObject (string name, bool bare) { this.name = name; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.active) return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			if (!value) Engine.SendToHierarchy (this, "OnDisable");
			active = value;
			if (value) Engine.Activated (this);
		}

		public bool CompareTag (string t) { return tag == t; }
		internal void SetActiveQuietly (bool value) { active = value; }

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return c as T;
			return null;
		}
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			if (c is RectTransform && !(components[0] is RectTransform))
			{
				Transform old = transform;
				RectTransform rt = c as RectTransform;
				rt.go = this; components[0] = rt;
				rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
				rt.parentT = old.parentT; rt.children = old.children;
				if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf (old)] = rt;
				foreach (Transform ch in rt.children) ch.parentT = rt;
				return c;
			}
			Attach (c);
			Engine.Serialized (c);
			if (Engine.inFrame && inScene && activeInHierarchy) Engine.Awaken (this);
			return c;
		}
		internal void Attach (Component c) { c.go = this; components.Add (c); }

		/// <summary>Calls the method on every script of this object, private ones too, as an animation event does.</summary>
		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call ((MonoBehaviour)c, methodName, value == null ? null : new object[] { value });
		}

		public static GameObject Find (string name)
		{
			string[] path = name.Trim ('/').Split ('/');
			foreach (GameObject go in Engine.objects.ToArray ())
			{
				if (go.destroyed || go.name != path[0] || !go.activeInHierarchy) continue;
				if (path.Length > 1 && go.transform.parent != null && name.StartsWith ("/")) continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.Find (path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>Host side: every active object of that name.</summary>
		public static GameObject[] FindObjectsByName (string name)
		{
			return Engine.objects.FindAll (go => !go.destroyed && go.name == name && go.activeInHierarchy).ToArray ();
		}
		/// <summary>
		/// A tag with no active object gives null in this stub whatever the tag, unlike Unity,
		/// which throws a UnityException when the tag is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) list.Add (go);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool CompareTag (string t) { return go.tag == t; }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }
		internal virtual void OnCloned () { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) Engine.Call (mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;
		internal int startFrame = -1;
	}


	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine> ();

		/// <summary>
		/// Starts the routine even when the object is inactive, unlike Unity, which logs an error
		/// and starts nothing in that case.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine };
			coroutines.Add (co);
			Engine.Resume (co);
			return co;
		}
		internal void StopAllCoroutines () { foreach (Coroutine co in coroutines) co.done = true; }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSca = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized (); } }
		public Vector3 localScale { get { return localSca; } set { localSca = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 lossyScale { get { return parentT == null ? localSca : Vector3.Scale (parentT.lossyScale, localSca); } }
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint (localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : (parentT.rotation * localRot).Normalized (); }
			set { localRot = parentT == null ? value.Normalized () : (Quaternion.Inverse (parentT.rotation) * value.Normalized ()).Normalized (); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		/// <summary>Setting the parent keeps the world pose, as Unity's does.</summary>
		public Transform parent { get { return parentT; } set { SetParent (value); } }
		void SetParent (Transform p)
		{
			if (ReferenceEquals (p, null) || p.destroyed) p = null;
			Vector3 pos = position, sca = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove (this);
			parentT = p;
			if (p != null) p.children.Add (this);
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localSca = new Vector3 (ps.x == 0 ? sca.x : sca.x / ps.x, ps.y == 0 ? sca.y : sca.y / ps.y, ps.z == 0 ? sca.z : sca.z / ps.z);
		}
		internal Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.go.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		/// <summary>Moves in the object's own space.</summary>
		public void Translate (Vector3 v) { position = position + rotation * v; }
		/// <summary>Turns in the object's own space.</summary>
		public void Rotate (Vector3 eulers) { localRotation = localRot * Quaternion.Euler (eulers); }
		public void LookAt (Transform target) { if (target != null) LookAt (target.position); }
		public void LookAt (Vector3 point) { if ((point - position).magnitude > 1e-6f) rotation = Quaternion.LookRotation (point - position, Vector3.up); }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field here: setting it leaves localPosition and position unchanged, unlike
		/// Unity, where anchoredPosition moves the transform.
		/// </summary>
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}

// A stand-in for the Unity engine's scene loading, which cannot run here. The host registers each
// scene by name with the code that makes its objects, as a saved scene would hold them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Finishes on a later frame; holds at progress 0.9 while allowSceneActivation is false.</summary>
	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		public bool allowSceneActivation = true;
		internal string scene;
		internal bool unload;
		internal SceneManagement.LoadSceneMode mode;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<AsyncOperation> operations = new List<AsyncOperation> ();
		static string pendingLoad;

		/// <summary>Host side: the code that makes a scene's objects.</summary>
		public static void Register (string name, Action makeObjects) { scenes[name] = makeObjects; }

		/// <summary>Host side: the scenes loaded so far, in order.</summary>
		public static List<string> Loaded = new List<string> ();

		internal static void Clear () { scenes.Clear (); operations.Clear (); pendingLoad = null; Loaded.Clear (); }

		static void Check (string name)
		{
			if (!scenes.ContainsKey (name)) throw new ArgumentException ("Scene '" + name + "' couldn't be loaded because it has not been registered.");
		}

		/// <summary>The load happens at the end of this frame, or at once outside a frame.</summary>
		public static void LoadScene (string name) { LoadScene (name, LoadSceneMode.Single); }
		public static void LoadScene (string name, LoadSceneMode mode)
		{
			Check (name);
			if (Engine.inFrame) pendingLoad = name;
			else Make (name, mode);
		}
		public static AsyncOperation LoadSceneAsync (string name) { return LoadSceneAsync (name, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync (string name, LoadSceneMode mode)
		{
			Check (name);
			AsyncOperation op = new AsyncOperation { scene = name, mode = mode };
			operations.Add (op);
			return op;
		}
		public static AsyncOperation UnloadSceneAsync (string name)
		{
			operations.RemoveAll (o => o.scene == name && !o.unload);
			AsyncOperation op = new AsyncOperation { scene = name, unload = true };
			operations.Add (op);
			return op;
		}

		internal static void Progress ()
		{
			foreach (AsyncOperation op in operations.ToArray ())
			{
				if (op.unload)
				{
					Engine.DestroyScene (go => go.sceneName == op.scene);
					op.progress = 1f; op.isDone = true;
					operations.Remove (op);
				}
				else if (op.progress < 0.9f) op.progress = Math.Min (0.9f, op.progress + 0.45f);
				else if (op.allowSceneActivation)
				{
					Make (op.scene, op.mode);
					op.progress = 1f; op.isDone = true;
					operations.Remove (op);
				}
			}
		}

		internal static void LoadPending ()
		{
			if (pendingLoad == null) return;
			string name = pendingLoad;
			pendingLoad = null;
			Make (name, LoadSceneMode.Single);
		}

		static void Make (string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				Engine.DestroyScene (go => go.sceneName != Engine.DontDestroyScene);
				Engine.activeScene = name;
			}
			Engine.sceneBeingMade = name;
			try { scenes[name] (); }
			finally { Engine.sceneBeingMade = null; }
			Loaded.Add (name);
		}
	}
}

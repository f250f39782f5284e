// A stand-in for the Unity engine, which cannot run here: time, input the host feeds, PlayerPrefs
// in memory, the log, and the settings the game's scripts set and read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Clear () { deltaTime = 0f; time = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; }
	}

	/// <summary>Axes, buttons and keys as the host feeds them; a press is "down" for the next frame only.</summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<string> held = new HashSet<string> (), down = new HashSet<string> ();

		/// <summary>Host side: sets an axis such as "Horizontal" or "Vertical" (-1 to 1).</summary>
		public static void SetAxis (string name, float value) { axes[name] = value; }
		/// <summary>Host side: presses a button ("Fire", "Grab", "Slow", "Start", "Jump") or a key ("escape", "1").</summary>
		public static void Press (string name) { if (held.Add (name)) down.Add (name); }
		/// <summary>Host side: releases a button or key.</summary>
		public static void Release (string name) { held.Remove (name); }
		internal static void EndFrame () { down.Clear (); }
		internal static void Clear () { axes.Clear (); held.Clear (); down.Clear (); }

		public static float GetAxis (string name) { float v; return axes.TryGetValue (name, out v) ? v : 0f; }
		public static bool GetButton (string name) { return held.Contains (name); }
		public static bool GetButtonDown (string name) { return down.Contains (name); }
		public static bool GetKeyDown (string name) { return down.Contains (name); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		static Dictionary<string, string> strings = new Dictionary<string, string> ();
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { int v; return ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { string v; return strings.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetString (string key, string value) { strings[key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key) || strings.ContainsKey (key); }
		public static void DeleteAll () { ints.Clear (); strings.Clear (); }
	}

	public static class Debug
	{
		/// <summary>Writes one line to standard error.</summary>
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority;
		/// <summary>Host side: true once a script has asked to quit.</summary>
		public static bool quitRequested;
		public static void Quit () { quitRequested = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		public static int vSyncCount;
	}

	public struct LayerMask
	{
		/// <summary>"Default" is 0 and "Background" a user layer; any other name is -1.</summary>
		public static int NameToLayer (string name) { return name == "Default" ? 0 : name == "Background" ? 8 : -1; }
	}

	/// <summary>Draws nothing; keeps the colour and the lines asked for.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static List<KeyValuePair<Vector3, Vector3>> lines = new List<KeyValuePair<Vector3, Vector3>> ();
		public static void DrawLine (Vector3 from, Vector3 to) { lines.Add (new KeyValuePair<Vector3, Vector3> (from, to)); }
	}
}

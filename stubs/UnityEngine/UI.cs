// A stand-in for the Unity engine's UI, which cannot run here: texts and images keep what is set on
// them; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform> (); } }
	}
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.Video
{
	/// <summary>Plays nothing: isPlaying is true once Play is called.</summary>
	public class VideoPlayer : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
	}
}

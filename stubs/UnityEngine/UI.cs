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
	public class Text : Graphic { public string text = ""; public int fontSize; }
	public class Image : Graphic { public Sprite sprite; public float fillAmount = 1f; }
	public class RawImage : Graphic { public Texture texture; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { public static EventSystem current; public void SetSelectedGameObject (GameObject go) { } }
}

namespace UnityEngine.Video
{
	/// <summary>Plays nothing: isPlaying is true from Play to Stop; time and frame are kept.</summary>
	public class VideoPlayer : Behaviour
	{
		bool playing;
		public double time;
		public long frame;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; time = 0; }
		public void Pause () { playing = false; }
	}
}

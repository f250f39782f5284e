// A stand-in for the Unity engine, which cannot run here: renderers, materials, textures, audio,
// cameras, the animator and 2D colliders. Nothing is drawn or played; each keeps the values set on
// it so they can be read back. Colliders overlap for real (see Engine's triggers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Mesh : Object { }

	/// <summary>Keeps its colour, textures, texture offset and the named floats and colours set on it.</summary>
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		public Material () { }
		public Material (Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
			floats = new Dictionary<string, float> (source.floats);
			colors = new Dictionary<string, Color> (source.colors);
			textures = new Dictionary<string, Texture> (source.textures);
		}
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue (name, out v) ? v : 0f; }
		public void SetColor (string name, Color value) { colors[name] = value; if (name == "_Color") color = value; }
		public Color GetColor (string name) { Color v; return colors.TryGetValue (name, out v) ? v : name == "_Color" ? color : Color.clear; }
		public void SetTexture (string name, Texture value) { textures[name] = value; if (name == "_MainTex") mainTexture = value; }
	}

	public class Renderer : Component
	{
		[NonSerialized] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		Material own;
		/// <summary>This renderer's own Material.</summary>
		public Material material
		{
			get { if (own == null) own = new Material (); return own; }
			set { own = value; }
		}
		internal override void OnCloned () { if (own != null) own = new Material (own); }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh; }

	/// <summary>Plays nothing: keeps clip, volume, time and mute; isPlaying is true from Play to Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float vol = 1f;
		/// <summary>Kept between 0 and 1, as Unity's is.</summary>
		public float volume { get { return vol; } set { vol = Mathf.Clamp01 (value); } }
		public float time;
		public bool mute;
		public bool ignoreListenerVolume;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; time = 0f; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	}

	/// <summary>Runs no animation clip: keeps its speed and what it was told.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Host side: how many times Rebind was called.</summary>
		public int rebindCount;
		public void Rebind () { rebindCount++; }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	/// <summary>Centred on its object and scaled by its scale; overlaps in x and y.</summary>
	public class Collider2D : Behaviour
	{
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
		internal Vector2 Centre { get { Vector3 p = transform.position; return new Vector2 (p.x, p.y); } }
		internal bool Overlaps (Collider2D o)
		{
			Vector2 a = Centre, b = o.Centre;
			CircleCollider2D ca = this as CircleCollider2D, cb = o as CircleCollider2D;
			if (ca != null && cb != null) return Vector2.Distance (a, b) <= ca.HalfSize.x + cb.HalfSize.x;
			Vector2 ha = HalfSize, hb = o.HalfSize;
			return Math.Abs (a.x - b.x) <= ha.x + hb.x && Math.Abs (a.y - b.y) <= ha.y + hb.y;
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 HalfSize
		{
			get { Vector3 s = transform.lossyScale; float r = radius * Math.Max (Math.Abs (s.x), Math.Abs (s.y)); return new Vector2 (r, r); }
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
		internal override Vector2 HalfSize { get { Vector3 s = transform.lossyScale; return new Vector2 (Math.Abs (size.x * s.x) / 2f, Math.Abs (size.y * s.y) / 2f); } }
	}
}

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
	public class AudioClip : Object { public float length; }
	public class Mesh : Object { }

	public class Shader : Object { }

	/// <summary>Keeps its colour, textures, texture offset and the named floats and colours set on it.</summary>
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Shader shader;
		public Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		public Material () { }
		public Material (Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; shader = source.shader;
			floats = new Dictionary<string, float> (source.floats);
			colors = new Dictionary<string, Color> (source.colors);
			textures = new Dictionary<string, Texture> (source.textures);
		}
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue (name, out v) ? v : 0f; }
		public void SetColor (string name, Color value) { colors[name] = value; if (name == "_Color") color = value; }
		public Color GetColor (string name) { Color v; return colors.TryGetValue (name, out v) ? v : name == "_Color" ? color : Color.clear; }
		public void SetTexture (string name, Texture value) { textures[name] = value; if (name == "_MainTex") mainTexture = value; }
		public Texture GetTexture (string name) { Texture v; return textures.TryGetValue (name, out v) ? v : name == "_MainTex" ? mainTexture : null; }
		public void SetTextureOffset (string name, Vector2 offset) { if (name == "_MainTex") mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		[NonSerialized] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		Material shared, own;
		/// <summary>This renderer's own Material: a copy of the shared one, made on first use.</summary>
		public Material material
		{
			get { if (own == null) own = shared == null ? new Material () : new Material (shared); return own; }
			set { own = value; }
		}
		public Material sharedMaterial { get { return own ?? shared; } set { shared = value; own = null; } }
		internal override void OnCloned () { if (own != null) own = new Material (own); }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX; }
	public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }

	/// <summary>Plays nothing: keeps clip, volume, time and mute; isPlaying is true from Play to Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float vol = 1f;
		/// <summary>Kept between 0 and 1, as Unity's is.</summary>
		public float volume { get { return vol; } set { vol = Mathf.Clamp01 (value); } }
		public float pitch = 1f;
		public float time;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		bool playing;
		/// <summary>Host side: how many times Play was called.</summary>
		public int playCount;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; time = 0f; playCount++; }
		public void PlayOneShot (AudioClip c) { playCount++; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		public void UnPause () { playing = true; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public Color backgroundColor;
		public float depth;
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag ("MainCamera"); return go == null ? null : go.GetComponent<Camera> (); } }
	}

	/// <summary>Runs no animation clip: keeps its speed and what it was told.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Host side: how many times Rebind was called.</summary>
		public int rebindCount;
		public void Rebind () { rebindCount++; }
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public void Play (string state) { }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	/// <summary>Centred on its object and scaled by its scale; overlaps in x and y.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger = true;
		public Vector2 offset;
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
		internal Vector2 Centre { get { Vector3 p = transform.position; return new Vector2 (p.x + offset.x, p.y + offset.y); } }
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

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for a stage: makes the objects that the stage's scene would hold, with the
/// names and tags the scripts look up. Unity would load them from the saved scene; the engine is a
/// stand-in here (stubs/UnityEngine). The example and the tests both build their scenes with it.
/// </summary>
public static class StageScene
{
	public static GameObject Obj (string name, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
		go.SetActive (active);
		return go;
	}

	public static T Add<T> (string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
	{
		return Obj (name, parent, tag).AddComponent<T> ();
	}

	/// <summary>The "Game Camera" at (0, 0, -10), scrolling right with CameraScriptPlay.</summary>
	public static Transform Camera ()
	{
		GameObject cam = Obj ("Game Camera", null, "MainCamera");
		cam.transform.position = new Vector3 (0f, 0f, -10f);
		cam.AddComponent<UnityEngine.Camera> ();
		cam.AddComponent<CameraScriptPlay> ();
		return cam.transform;
	}

	/// <summary>An explosion template: three frames at 30 a second.</summary>
	public static GameObject Explosion ()
	{
		GameObject ex = Obj ("Explosion");
		ExplosionEffectScript s = ex.AddComponent<ExplosionEffectScript> ();
		s.Speed = 30f;
		s.Frames = new Mesh[] { new Mesh (), new Mesh (), new Mesh () };
		s.GraphicObj = Obj ("Graphic", ex.transform);
		s.thisFilter = s.GraphicObj.AddComponent<MeshFilter> ();
		return Engine.Prefab (ex);
	}

	public static LoadingScreen LoadingScreen (bool active = false)
	{
		GameObject go = Obj ("LoadingScreen");
		LoadingScreen l = go.AddComponent<LoadingScreen> ();
		l.ObjectsToDisable = new GameObject[0];
		l.Fader = Add<MeshRenderer> ("Fader", go.transform);
		l.LoadingText = Obj ("LoadingText", go.transform, "Untagged", false);
		l.LoadingText2 = Obj ("LoadingText2", go.transform, "Untagged", false);
		l.thisAudio = go.AddComponent<AudioSource> ();
		l.thisAudio.volume = 0f;
		l.LoadingClickAudioSource = Add<AudioSource> ("Click", go.transform);
		l.LineTrans = Obj ("Line", go.transform).transform;
		go.SetActive (active);
		return l;
	}

	/// <summary>The GameMaster with its HUD, "Music" source, splash image, one active stage and a pause.</summary>
	public static GameMaster GameMaster (Transform camera)
	{
		GameObject go = Obj ("GameMaster");
		GameMaster m = go.AddComponent<GameMaster> ();
		m.ScoreDisplay = Add<Text> ("ScoreText", go.transform);
		m.HighScoreDisplay = Add<Text> ("HighScoreText", go.transform);
		m.LivesDisplay = Add<Text> ("LivesText", go.transform);
		m.LivesGraphicDisplay = Add<Image> ("LivesGraphic", go.transform);
		Add<AudioSource> ("Music", null, "Music");
		m.Stages = new GameObject[] { Obj ("Stage01", go.transform) };
		m.MainSongs = new AudioClip[9];
		m.SplashScreenImages = new Sprite[9];
		for (int i = 0; i < 9; i++)
		{
			m.MainSongs[i] = new AudioClip { name = "Song" + i };
			m.SplashScreenImages[i] = new Sprite { name = "Splash" + i };
		}
		m.SplashScreen = Add<Image> ("Splash", go.transform);
		m.AutoFastForwardMarker = Obj ("FastForwardMarker", null, "Untagged", false).transform;
		m.GameCameraTrans = camera;
		m.GameOverText = Obj ("GameOverText", go.transform, "Untagged", false);
		m.FinalScoreDisplay = Obj ("FinalScoreDisplay", go.transform, "Untagged", false);
		m.FinalScoreText = Add<Text> ("FinalScoreText", go.transform);
		m.LoadScr = LoadingScreen ();
		m.HighScoreEntryObj = Obj ("HighScoreEntry", null, "Untagged", false);
		m.PauseScr = Add<PauseScript> ("Pause");
		return m;
	}

	/// <summary>The Player under the camera at (-9, 0, 10), with its parts, bullets and crosshair.</summary>
	public static PlayerScript Player (GameMaster master, Transform camera)
	{
		GameObject go = Obj ("Player", camera, "Player");
		Transform t = go.transform;
		t.localPosition = new Vector3 (-9f, 0f, 10f);
		PlayerScript p = go.AddComponent<PlayerScript> ();
		go.AddComponent<AudioSource> ();
		p.thisCollider = go.AddComponent<CircleCollider2D> ();
		p.thisCollider.radius = 0.1f;
		p.thisGameMaster = master;
		p.PauseScr = master.PauseScr;
		p.ShotRapidRate = 0.1f;
		Obj ("CenterOfRoy", t, "CenterOfRoy");
		p.BulletSpawnPoint = Obj ("BulletSpawn", t).transform;
		p.BulletSpawnPoint.localPosition = new Vector3 (1f, 0f, 0f);
		p.BulletSpawnPointSpreaderA = Obj ("SpreaderA", t).transform;
		p.BulletSpawnPointSpreaderA.localPosition = new Vector3 (1f, 0.3f, 0f);
		p.BulletSpawnPointSpreaderA.localEulerAngles = new Vector3 (0f, 0f, 10f);
		p.BulletSpawnPointSpreaderB = Obj ("SpreaderB", t).transform;
		p.BulletSpawnPointSpreaderB.localPosition = new Vector3 (1f, -0.3f, 0f);
		p.BulletSpawnPointSpreaderB.localEulerAngles = new Vector3 (0f, 0f, -10f);
		p.BulletSpawnPoint3D = Obj ("BulletSpawn3D", t).transform;
		p.ExplosionObj = Explosion ();
		p.BulletObj = Bullet (false, p.ExplosionObj);
		p.BulletObj3D = Bullet (true, p.ExplosionObj);
		p.ShotFiredFrames = new Texture2D[] { new Texture2D { name = "Flash0" }, new Texture2D { name = "Flash1" } };
		p.ShotFiredObj = Obj ("ShotFired", t, "Untagged", false);
		p.ShotFiredObj.AddComponent<MeshRenderer> ();
		p.RoyParentObj = Obj ("RoyParent", t);
		p.Roy2D = Obj ("Roy2D", p.RoyParentObj.transform);
		p.Roy3D = Obj ("Roy3D", p.RoyParentObj.transform, "Untagged", false);
		p.RoyModel = p.Roy2D.transform;
		p.RoyRender = p.Roy2D.AddComponent<MeshRenderer> ();
		p.RoyCenter = new Texture2D { name = "RoyCenter" };
		p.RoyLeft = new Texture2D { name = "RoyLeft" };
		p.RoyRight = new Texture2D { name = "RoyRight" };
		p.PlateObj = Obj ("Plate", t).transform;
		p.PlateCenter = Obj ("PlateCenter", t).transform;
		p.PlateLeft = Obj ("PlateLeft", t).transform;
		p.PlateLeft.localPosition = new Vector3 (0f, 0f, -0.5f);
		p.PlateRight = Obj ("PlateRight", t).transform;
		p.PlateRight.localPosition = new Vector3 (0f, 0f, 0.5f);
		p.Fake3DFocus = Obj ("Fake3DFocus", camera).transform;
		p.Fake3DFocus.localPosition = new Vector3 (0f, 0f, 40f);
		p.AutoTarget3DCrosshair = Obj ("AutoTargetCrosshair", t, "Untagged", false);
		p.NotAimed3DCrosshair = Obj ("NotAimedCrosshair", t, "Untagged", false);
		p.RespawnSound = Add<AudioSource> ("RespawnSound", t);
		p.ScoreDisplay = Obj ("ScoreDisplay", t);
		p.LivesDisplay = Obj ("LivesDisplay", t, "Untagged", false);
		p.GlitchRoyScript = Add<TextureSwapAnimatorNew> ("GlitchRoy", t);
		p.GlitchRoyScript.enabled = false;
		p.HitBoxDisplay = Obj ("HitBox", t, "Untagged", false);
		p.InvincibilityBarrierObj = Obj ("Barrier", t, "Untagged", false);
		p.InvincibilityBarrier = p.InvincibilityBarrierObj.AddComponent<MeshRenderer> ();
		p.Crosshair = Obj ("Crosshair", t);
		p.Crosshair.transform.localPosition = new Vector3 (3f, 0f, 0f);
		CrosshairScript c = p.Crosshair.AddComponent<CrosshairScript> ();
		c.thisPlayerScript = p;
		p.Crosshair.AddComponent<MeshRenderer> ();
		p.Crosshair.AddComponent<CircleCollider2D> ().radius = 0.5f;
		return p;
	}

	/// <summary>A player bullet template: flat, or a 3D shot that homes in the background.</summary>
	public static GameObject Bullet (bool threeDee, GameObject explosion)
	{
		GameObject go = Obj (threeDee ? "Bullet3D" : "Bullet", null, "Bullet");
		BulletScript b = go.AddComponent<BulletScript> ();
		b.MovementSpeed = 30f;
		b.ThreeDee = threeDee;
		b.thisRender = go.AddComponent<MeshRenderer> ();
		b.EnemyGraphic = Obj ("Graphic", go.transform);
		b.ExplosionObj = explosion;
		go.AddComponent<CircleCollider2D> ().radius = 0.2f;
		return Engine.Prefab (go);
	}

	/// <summary>An enemy template with 3 health that drifts left at 2 units a second for 10 s.</summary>
	public static GameObject Enemy (GameMaster master, Transform camera, GameObject explosion)
	{
		GameObject go = Obj ("Enemy", null, "Enemy");
		EnemyScript e = go.AddComponent<EnemyScript> ();
		e.thisGameMaster = master;
		e.CameraTrans = camera;
		e.Health = 3f;
		e.MovementStamps = new EnemyScript.MovementStamp[] { new EnemyScript.MovementStamp { Duration = 10f, Speed = 2f } };
		e.BulletStamps = new EnemyScript.BulletStamp[0];
		e.MultipleExplosionsTrans = new Transform[0];
		e.EnemyGraphic = Obj ("EnemyGraphic", go.transform);
		e.EnemyGraphic.AddComponent<MeshRenderer> ();
		e.ExplosionObj = explosion;
		e.ExplosionObjShort = explosion;
		e.EnableGraphicsAtStart = true;
		go.AddComponent<AudioSource> ();
		go.AddComponent<BoxCollider2D> ();
		return Engine.Prefab (go);
	}
}

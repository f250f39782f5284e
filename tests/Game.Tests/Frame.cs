using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and fails if a script threw.</summary>
public abstract class Frame : IDisposable
{
	protected Transform camera;
	protected GameMaster master;
	protected PlayerScript player;

	protected Frame () { Engine.Reset (); UnityEngine.Random.InitState (1); }

	/// <summary>The camera, the GameMaster and the player of a stage.</summary>
	protected void Stage ()
	{
		camera = StageScene.Camera ();
		master = StageScene.GameMaster (camera);
		player = StageScene.Player (master, camera);
	}

	protected GameObject Enemy (float x, float y = 0f)
	{
		return UnityEngine.Object.Instantiate (StageScene.Enemy (master, camera, player.ExplosionObj), new Vector3 (x, y, 0f), Quaternion.identity);
	}
	public void Dispose () { Assert.Empty (Engine.Exceptions); }

	/// <summary>An inactive object, as a scene saves one.</summary>
	protected static GameObject Off (string name) { return StageScene.Obj (name, null, "Untagged", false); }

	protected static Transform At (string name, float x, float y = 0f, float z = 0f)
	{
		Transform t = StageScene.Obj (name).transform;
		t.position = new Vector3 (x, y, z);
		return t;
	}

	/// <summary>A hidden boss health bar.</summary>
	protected static BossHealthDisplay Bar ()
	{
		BossHealthDisplay bar = StageScene.Add<BossHealthDisplay> ("HealthBar");
		bar.BossHealthBar = StageScene.Obj ("Bar").AddComponent<RectTransform> ();
		bar.gameObject.SetActive (false);
		return bar;
	}

	/// <summary>Presses a button or key for one frame, then lets it go for one.</summary>
	protected static void Tap (string button)
	{
		Input.Press (button);
		Engine.Frame (1f / 60f);
		Input.Release (button);
		Engine.Frame (1f / 60f);
	}

	/// <summary>Pushes the stick on one axis for one frame, then centres it for one.</summary>
	protected static void Stick (string axis, float value)
	{
		Input.SetAxis (axis, value);
		Engine.Frame (1f / 60f);
		Input.SetAxis (axis, 0f);
		Engine.Frame (1f / 60f);
	}
}

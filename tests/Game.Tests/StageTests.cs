/*
 * Plays short stretches of a stage built by Frame.Stage and checks the state the game scripts
 * leave behind. Every test follows one pattern: set input or fields, advance simulated time with
 * Engine.Run or Engine.Frame, then read results back from the GameMaster, the player or the scene.
 * The asserted times therefore bound when each script is expected to act, and the seeded random
 * state from Frame keeps those timings repeatable.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Frame
{
	[Fact]
	public void HeldFireShootsDownAnEnemyThatComesOnScreen ()
	{
		Stage ();
		// The enemy starts off to the right at x = 15, and after 0.5 s it is not yet counted, so
		// the count is expected to rise only once it comes on screen.
		GameObject enemy = Enemy (15f);
		Input.Press ("Fire");
		Engine.Run (0.5f);
		Assert.Equal (0, master.NumberOfEnemies);
		Engine.Run (2f);
		Assert.True (enemy == null);
		Assert.Equal (1, master.NumberOfEnemies);
		Assert.Equal (1, master.NumberOfEnemiesKilled);
		// A single kill is expected to leave the score text at 6.
		Assert.Equal ("SCORE: 6", master.ScoreDisplay.text);
	}

	[Fact]
	public void StageStartKeepsTheActiveStagePlaysItsSongAndDrawsTheHud ()
	{
		Stage ();
		GameObject inactive = StageScene.Obj ("Stage02", null, "Untagged", false);
		// Putting an inactive stage before the real one checks that the GameMaster keeps the
		// active entry, destroys the other and sets Stage to 1.
		master.Stages = new GameObject[] { inactive, master.Stages[0] };
		master.Score = 40;
		SplashScreenManager splash = StageScene.Add<SplashScreenManager> ("SplashScreen");
		splash.ChapterScreen = StageScene.Add<Image> ("Chapter");
		splash.thisPlayer = camera.GetComponent<CameraScriptPlay> ();
		splash.BackgroundPlayer = StageScene.Add<Animator> ("Background");
		Stage01Manager stage01 = StageScene.Add<Stage01Manager> ("Stage01Manager");
		stage01.Clouds = StageScene.Obj ("Clouds", null, "Untagged", false);
		stage01.SecondScene = StageScene.Obj ("SecondScene", null, "Untagged", false);
		EnableFogOverlay fog = StageScene.Add<EnableFogOverlay> ("FogHelper");
		fog.Fog = StageScene.Obj ("Fog", null, "Untagged", false);
		DisableObjectOnStart disabler = StageScene.Add<DisableObjectOnStart> ("Disabler");
		disabler.ObjectToDisable = StageScene.Obj ("Hidden");
		Camera2DPlane plane = StageScene.Add<Camera2DPlane> ("Plane");
		plane.thisTrans = camera;

		Engine.Run (1f);
		Assert.True (inactive == null);
		Assert.Equal (1, master.Stage);
		AudioSource music = GameObject.Find ("Music").GetComponent<AudioSource> ();
		Assert.Equal ("Song1", music.clip.name);
		Assert.True (music.isPlaying);
		Assert.Equal ("Splash1", master.SplashScreen.sprite.name);
		Assert.Equal ("SCORE: 40", master.ScoreDisplay.text);
		Assert.Equal ("HI-SCORE: 40", master.HighScoreDisplay.text);
		Assert.Equal (0f, camera.position.x);
		// fog == null expects the fog helper to destroy itself after turning the fog on, while the
		// disabler hides its target.
		Assert.True (stage01.Clouds.activeSelf && fog.Fog.activeSelf && !disabler.ObjectToDisable.activeSelf && fog == null);
		// Activating SecondScene is what the Stage01Manager is expected to notice within 3.1 s,
		// turning the clouds off.
		stage01.SecondScene.SetActive (true);
		Engine.Run (3.1f);
		Assert.False (stage01.Clouds.activeSelf);
		Assert.False (splash.ChapterScreen.enabled);
		Engine.Run (1f);
		// By then the camera has scrolled to about x = 5, within 0.5 either side.
		Assert.InRange (camera.position.x, 4.5f, 5.5f);
		plane.SendMessage ("OnDrawGizmos");
		Assert.Equal (4, Gizmos.lines.Count);
	}

	[Fact]
	public void HudOptionAndFastForwardMarker ()
	{
		PlayerPrefs.SetInt ("HUD", 1);
		Stage ();
		master.AutoFastForwardMarker.position = new Vector3 (30f, 0f, 0f);
		master.AutoFastForwardMarker.gameObject.SetActive (true);
		Engine.Run (0.1f);
		Assert.False (master.ScoreDisplay.enabled || master.HighScoreDisplay.enabled || master.LivesDisplay.enabled);
		// Time runs 15 times faster until the camera, whose view reaches 12 units ahead of it,
		// passes the marker at x = 30; AutoFastForwardActive then becomes 2 and the scale drops
		// back to 1.
		Assert.Equal (15f, Time.timeScale);
		Engine.Run (0.3f);
		Assert.True (camera.position.x + 12f >= 30f);
		Assert.Equal (2, master.AutoFastForwardActive);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void PlayerMovesFiresDiesAndRespawns ()
	{
		Stage ();
		Input.SetAxis ("Horizontal", 1f);
		Engine.Run (1f);
		// From its start at x = -9 the ship is expected to cover about 6.75 units in one second of
		// full right input, with up to 0.15 of shortfall allowed.
		Assert.InRange (player.transform.localPosition.x, -9f + 6.75f - 0.15f, -9f + 6.75f + 0.01f);
		Input.Press ("Slow");
		Input.SetAxis ("Horizontal", 0f);
		Input.SetAxis ("Vertical", 1f);
		Engine.Run (1f);
		// Holding Slow shows the hitbox; one second upward leaves the ship near y = 4.4, and a
		// second one pins it at the upper limit of 5.2.
		Assert.InRange (player.transform.localPosition.y, 4.35f, 4.51f);
		Assert.True (player.HitBoxDisplay.activeSelf);
		Engine.Run (1f);
		Assert.Equal (5.2f, player.transform.localPosition.y);
		Input.Release ("Slow");
		Input.SetAxis ("Vertical", 0f);

		Input.Press ("Fire");
		Engine.Frame (1f / 60f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bullet"));
		Vector3 spawn = player.BulletSpawnPoint.position;
		Assert.True (Vector3.Distance (GameObject.FindGameObjectWithTag ("Bullet").transform.position, spawn) < 0.6f);
		Engine.Run (0.3f);
		// Held fire keeps spawning bullets, 3 or 4 within 0.3 s, and a second after release they
		// are all gone.
		Assert.InRange (GameObject.FindGameObjectsWithTag ("Bullet").Length, 3, 4);
		Input.Release ("Fire");
		Engine.Run (1f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Bullet"));

		// With ItemSpreader on and time left on ItemTimer, one tap is expected to fire a spread of
		// 3 bullets.
		player.ItemSpreader = true;
		player.ItemTimer = 10f;
		Tap ("Fire");
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Bullet").Length);

		player.HitEnemy ();
		Assert.True (player.CurrentlyDead);
		Assert.Equal (1, master.LivesLost);
		Assert.False (player.RoyParentObj.activeSelf);
		Engine.Run (2.6f);
		Assert.False (player.CurrentlyDead);
		// After 2.6 s the player is alive again at the start position (-9, 0, 10) in local space.
		Assert.Equal (new Vector3 (-9f, 0f, 10f), player.transform.localPosition);
		// A hit right after respawning is ignored but one 2.1 s later kills, so the protection
		// after respawn ends within 2.1 s.
		player.HitEnemy ();
		Assert.False (player.CurrentlyDead);
		Engine.Run (2.1f);
		player.HitEnemy ();
		Assert.True (player.CurrentlyDead);

		// With firing disallowed, fire input after the next respawn is expected to spawn nothing
		// and the player's score display to stay hidden.
		player.FireAllowed = false;
		Engine.Run (3f);
		Input.Press ("Fire");
		Engine.Run (0.5f);
		Assert.False (player.ScoreDisplay.activeSelf);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Bullet"));
	}

	[Fact]
	public void PauseStopsTheShipAndResumesAtThePreviousTimeScale ()
	{
		Stage ();
		// A time scale of 2 before pausing shows that unpausing restores the earlier scale instead
		// of setting 1.
		Time.timeScale = 2f;
		Engine.Run (0.1f);
		Tap ("Start");
		Assert.True (master.PauseScr.IsPaused);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
		Input.SetAxis ("Horizontal", 1f);
		Engine.Run (0.5f);
		// At time scale 0 the ship stays at its start x of -9 despite full right input.
		Assert.Equal (-9f, player.transform.localPosition.x);
		Input.SetAxis ("Horizontal", 0f);
		Tap ("Start");
		Assert.False (master.PauseScr.IsPaused);
		Assert.Equal (2f, Time.timeScale);
		Assert.False (AudioListener.pause);
	}
}

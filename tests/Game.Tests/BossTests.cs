/*
 * Checks boss-related components in isolation: triggers placed along the x axis (warning, phase
 * banners, countdown text), the health bar's width and position, and three scripted props. Each
 * test adds components through StageScene, wires their fields by hand, then steps Engine.Run or
 * Engine.Frame and asserts on active flags, text, transforms and material values. Elapsed time
 * accumulates within a test, so each expected value depends on the runs before it. Destroyed
 * components are checked with Unity's overloaded == null, and their fields are still read
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : Frame
{
	[Fact]
	public void BossWarningTimerPhaseBannerAndHealthBar ()
	{
		Transform camera = StageScene.Camera ();
		BossActivator activator = StageScene.Add<BossActivator> ("BossActivator");
		// The activator at 13 must show the warning and deactivate itself by about 0.27, and the
		// banner at 14 must show by about 0.52.
		activator.transform.position = new Vector3 (13f, 0f, 0f);
		activator.BossWarning = Off ("Warning");
		CalculateBossTimer timer = StageScene.Add<CalculateBossTimer> ("BossTimer");
		timer.camTrans = camera;
		timer.thisTrans = timer.transform;
		timer.transform.position = new Vector3 (12f, 0f, 0f);
		timer.endTrans = At ("End", 72f);
		timer.BossTimerDisplay = StageScene.Add<Text> ("TimerText");
		ShiftPhaseDisplay shift = StageScene.Add<ShiftPhaseDisplay> ("Shift");
		shift.transform.position = new Vector3 (14f, 0f, 0f);
		shift.PhaseShiftDisplay = Off ("Banner");
		ShiftPhaseDisplay longer = StageScene.Add<ShiftPhaseDisplay> ("Longer");
		longer.transform.position = new Vector3 (14f, 0f, 0f);
		longer.PhaseShiftDisplay = Off ("LongBanner");
		// Both banners share x = 14, but LongerMessage keeps this one up for another 3 seconds or
		// so after the short one has closed and been destroyed.
		longer.LongerMessage = true;
		BossHealthDisplay bar = Bar ();
		bar.gameObject.SetActive (true);
		// After about 2.6 seconds the width is still 490–500 although the true value is half of
		// 500, so the drawn bar trails TrueHealthValue; its anchored x must equal width/2 − 450,
		// so a width of 496 gives −202.
		bar.GetInitialHealthValue (500f);
		bar.TrueHealthValue = 250f;
		Engine.Frame (1f / 60f);
		// The timer text reads 10 on the first frame and 8 about 2.5 seconds later; by about 12.6
		// it is empty and the timer is destroyed.
		Assert.Equal ("10", timer.BossTimerDisplay.text);
		Assert.False (activator.BossWarning.activeSelf);
		Engine.Run (0.25f);
		Assert.True (activator.BossWarning.activeSelf && !activator.gameObject.activeSelf);
		Engine.Run (0.25f);
		Assert.True (shift.PhaseShiftDisplay.activeSelf);
		Engine.Run (2.1f);
		// PhaseShiftDisplay can still be read after shift == null, because Unity's == only reports
		// the component as destroyed while the C# object and its fields remain.
		Assert.True (shift == null && !shift.PhaseShiftDisplay.activeSelf && longer.PhaseShiftDisplay.activeSelf);
		Assert.Equal ("8", timer.BossTimerDisplay.text);
		Assert.InRange (bar.BossHealthBar.sizeDelta.x, 490f, 500f);
		Assert.Equal (bar.BossHealthBar.sizeDelta.x / 2f - 450f, bar.BossHealthBar.anchoredPosition.x);
		Engine.Run (3f);
		Assert.True (longer == null);
		Engine.Run (7f);
		Assert.Equal ("", timer.BossTimerDisplay.text);
		Assert.True (timer == null);
	}

	[Fact]
	public void ClouvenPullsThePlateAttacksFallsApartAndSwitchesTo3D ()
	{
		Stage ();
		ClouvenBossScript c = StageScene.Add<ClouvenBossScript> ("Clouven");
		c.ClouvenTrans = At ("ClouvenBody", 5f, 2f);
		c.ClouvenMovementTrans = At ("ClouvenSpot", 5f, 2f);
		c.LaserObj = Off ("Laser").transform;
		c.LazerBlazer = Off ("Beam");
		c.RoyPlate = player.PlateObj;
		c.RoyScript = player;
		c.ClouvenAnimator = StageScene.Add<Animator> ("ClouvenAnimator");
		c.DialogueToWatch = StageScene.Obj ("Dialogue1");
		c.DialogueToWatch2 = StageScene.Obj ("Dialogue2");
		c.YoukaiFilter = Off ("Filter").AddComponent<MeshRenderer> ();
		c.PlayerTrans = player.transform;
		c.NormalEyes = StageScene.Obj ("Eyes");
		c.LazerEyes = Off ("LazerEyes");
		c.LazerStretchOffset = 2f;
		c.AutoAimBullet = Engine.Prefab (StageScene.Obj ("AimBullet"));
		c.GameCamTrans = camera;
		c.LazerSpawnObj = At ("LazerSpawn", 5f, 2f);
		c.RoyGlitchScript = player.GlitchRoyScript;
		c.RoySpinScript = StageScene.Add<Spinner> ("PlateSpinner");
		c.RoySpinScript.enabled = false;
		c.ClouvenFallingApartStart = At ("FallStart", 100f);
		c.ClouvenFallingApartTrans = Off ("FallingApart").transform;
		c.ClouvenReCenterTrans = At ("ReCenter", 0f, -3f);
		// On the first frame the body scale is zero; after 2 the script is in mode 1, has taken
		// plate control from the player, enabled the spinner and unparented the plate.
		Engine.Frame (1f / 60f);
		Assert.Equal (Vector3.zero, c.ClouvenTrans.localScale);
		Engine.Run (2f);
		Assert.Equal (1, c.CurrentMode);
		Assert.True (player.DisablePlateControl && c.RoySpinScript.enabled);
		Assert.Null (player.PlateObj.parent);
		// By 7 it reaches mode 3 at scale 1.6 and stays there while DialogueToWatch exists.
		Engine.Run (5f);
		Assert.Equal (3, c.CurrentMode);
		Assert.Equal (1.6f, c.ClouvenTrans.localScale.x);
		Engine.Run (1f);
		Assert.Equal (3, c.CurrentMode);
		// Destroying the first dialogue leads within 3.1 to mode 4, with laser eyes and beam on
		// and one aimed bullet; 1.4 later three exist.
		Object.Destroy (c.DialogueToWatch);
		Engine.Run (3.1f);
		Assert.Equal (4, c.CurrentMode);
		Assert.True (c.LazerEyes.activeSelf && !c.NormalEyes.activeSelf && c.LazerBlazer.activeSelf);
		Assert.Single (GameObject.FindObjectsByName ("AimBullet(Clone)"));
		Engine.Run (1.4f);
		Assert.Equal (3, GameObject.FindObjectsByName ("AimBullet(Clone)").Length);
		// Moving FallingApartStart onto the camera triggers mode 5 within one frame, which swaps
		// the body for the falling-apart object.
		c.ClouvenFallingApartStart.position = camera.position;
		Engine.Frame (1f / 60f);
		Assert.Equal (5, c.CurrentMode);
		Assert.True (c.ClouvenFallingApartTrans.gameObject.activeSelf && !c.ClouvenTrans.gameObject.activeSelf);
		// After the second dialogue is destroyed, the player is still 2D at 1 and 3D by 1.3, with
		// the spinner and glitch script off and Roy3D shown; the filter tint's green and alpha
		// must match.
		Object.Destroy (c.DialogueToWatch2);
		Engine.Run (1f);
		Assert.False (player.ThreeDee);
		Engine.Run (0.3f);
		Assert.True (player.ThreeDee && !c.RoySpinScript.enabled && !player.GlitchRoyScript.enabled);
		Assert.True (player.Roy3D.activeSelf && !player.Roy2D.activeSelf);
		Assert.Equal (c.YoukaiFilter.material.GetColor ("_TintColor").g, c.YoukaiFilter.material.GetColor ("_TintColor").a);
	}

	[Fact]
	public void BigShipSinksAndBurnsAsItsPartsGo ()
	{
		BigShipScript ship = StageScene.Add<BigShipScript> ("BigShip");
		ship.ShipParts = new GameObject[4];
		for (int i = 0; i < 4; i++) ship.ShipParts[i] = StageScene.Obj ("Part" + i);
		ship.NonExplodingParts = new MeshRenderer[] { StageScene.Add<MeshRenderer> ("Hull") };
		ship.NonExplodingParts[0].material.SetFloat ("_Brightness", 1f);
		GameObject explosion = StageScene.Obj ("ShipExplosion");
		explosion.AddComponent<AudioSource> ();
		ship.ExplosionObj = Engine.Prefab (explosion);
		ship.ExplosionXRange = new Vector2 (-1f, 1f);
		ship.ExplosionYRange = new Vector2 (-1f, 1f);
		// Two parts gone leave DestroyedPercentage at 0, the ship unmoved and no explosions; a
		// third part gives 0.25 and the fourth 0.5, so the expected value steps by a quarter for
		// each part past the second.
		Object.Destroy (ship.ShipParts[0]);
		Object.Destroy (ship.ShipParts[1]);
		Engine.Run (1f);
		Assert.Equal (0f, ship.DestroyedPercentage);
		Assert.Equal (Vector3.zero, ship.transform.position);
		Assert.Empty (GameObject.FindObjectsByName ("ShipExplosion(Clone)"));
		Object.Destroy (ship.ShipParts[2]);
		Engine.Run (1f);
		Assert.Equal (0.25f, ship.DestroyedPercentage);
		// At 0.25 the ship has sunk to about −0.7, tilted to 358–359 degrees, spawned 8–10
		// explosion clones and brightened the hull above 1.1.
		Assert.InRange (ship.transform.position.y, -0.75f, -0.65f);
		Assert.InRange (ship.transform.eulerAngles.z, 358f, 359f);
		Assert.InRange (GameObject.FindObjectsByName ("ShipExplosion(Clone)").Length, 8, 10);
		Assert.True (ship.NonExplodingParts[0].material.GetFloat ("_Brightness") > 1.1f);
		Object.Destroy (ship.ShipParts[3]);
		Engine.Run (1f);
		Assert.Equal (0.5f, ship.DestroyedPercentage);
		// At 0.5 it has moved past 0.4 on z and VolumeDown is below 0.5.
		Assert.True (ship.transform.position.z > 0.4f && ship.VolumeDown < 0.5f);
	}

	[Fact]
	public void DragonTakesItsMaterialAndOpensAndClosesItsMouth ()
	{
		DragonScript dragon = StageScene.Add<DragonScript> ("Dragon");
		dragon.MouthOpen = new Mesh { name = "Open" };
		dragon.MouthClosed = new Mesh { name = "Closed" };
		dragon.DragonHeadMaterial = new Material { name = "DragonHead" };
		MeshFilter head = StageScene.Add<MeshFilter> ("Head");
		head.gameObject.AddComponent<MeshRenderer> ();
		// The leading null in thisRenders checks that empty slots are passed over while the head
		// still gets its mesh, material and scale of 1.3.
		dragon.thisRenders = new MeshFilter[] { null, head };
		// The mouth is open at 0.2, closed at 0.5 and open again at 1.1.
		Engine.Run (0.2f);
		Assert.Equal ("Open", head.mesh.name);
		Assert.Equal ("DragonHead", head.GetComponent<MeshRenderer> ().material.name);
		Assert.Equal (new Vector3 (1.3f, 1.3f, 1.3f), head.transform.localScale);
		Engine.Run (0.3f);
		Assert.Equal ("Closed", head.mesh.name);
		Engine.Run (0.6f);
		Assert.Equal ("Open", head.mesh.name);

		// A dragon with no fields set must destroy itself within one frame.
		DragonScript empty = StageScene.Add<DragonScript> ("EmptyDragon");
		Engine.Frame (1f / 60f);
		Assert.True (empty == null);
	}
}

/*
 * Follows scripted enemies from spawn to removal: when they start counting, how movement stamps
 * play, how hits, deaths and relaxed difficulty treat them, and how generators, triggers and the
 * crosshair grab act on them. The tests read counters on the shared game master, so each assertion
 * depends on the steps before it in the same test.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Frame
{
	[Fact]
	public void EnemyWaitsOffScreenFollowsItsStampsAndLeaves ()
	{
		Stage ();
		GameObject enemy = Enemy (20f);
		EnemyScript e = enemy.GetComponent<EnemyScript> ();
		e.MovementStamps = new EnemyScript.MovementStamp[] {
			new EnemyScript.MovementStamp { Duration = 1f, Speed = 2f },
			new EnemyScript.MovementStamp { Duration = 1f, RotationSpeed = 90f } };
		// The enemy at x 20 is not counted yet and its collider is still off at 1.5 s; by 1.7 s it
		// counts and is parented to the camera.
		Engine.Run (1.5f);
		Assert.Equal (0, master.NumberOfEnemies);
		Assert.False (enemy.GetComponent<Collider2D> ().enabled);
		Engine.Run (0.2f);
		Assert.Equal (1, master.NumberOfEnemies);
		Assert.Same (camera, enemy.transform.parent);
		Vector3 start = enemy.transform.localPosition;
		// The first stamp moves at Speed 2 for 1 s, so local x falls by about 2; the second turns
		// at 90 degrees per second for 1 s, ending near 90. Removal after the last stamp does not
		// count as a kill.
		Engine.Run (1f);
		Assert.InRange (start.x - enemy.transform.localPosition.x, 1.7f, 2.1f);
		Engine.Run (1f);
		Assert.InRange (enemy.transform.localEulerAngles.z, 85f, 95f);
		Engine.Run (0.1f);
		Assert.True (enemy == null);
		Assert.Equal (0, master.NumberOfEnemiesKilled);
	}

	[Fact]
	public void EnemyRulesLoopHitsExplosionAndRelaxed ()
	{
		Stage ();
		GameObject looping = Enemy (12f, 3f);
		looping.GetComponent<EnemyScript> ().Loop = true;
		// A looping 0.5 s stamp should bring x back near where the cycle began, and the enemy must
		// stay, unlike the one in the first test.
		looping.GetComponent<EnemyScript> ().MovementStamps[0].Duration = 0.5f;
		Engine.Run (0.1f);
		Vector3 start = looping.transform.localPosition;
		Engine.Run (0.5f);
		Assert.True (looping != null);
		Assert.InRange (start.x - looping.transform.localPosition.x, -0.1f, 0.2f);

		GameObject target = Enemy (camera.position.x + 8f);
		Engine.Run (0.1f);
		// One bullet on the target is consumed, leaves Health at 2 and adds 3 points; a killing
		// hit adds no points but spawns an explosion that is gone 0.2 s later.
		GameObject bullet = Object.Instantiate (player.BulletObj, target.transform.position, Quaternion.identity);
		Engine.Run (0.05f);
		Assert.True (bullet == null);
		Assert.Equal (2f, target.GetComponent<EnemyScript> ().Health);
		Assert.Equal (3, master.Score);
		target.GetComponent<EnemyScript> ().Health = 1f;
		Object.Instantiate (player.BulletObj, target.transform.position, Quaternion.identity);
		Engine.Run (0.05f);
		Assert.NotNull (GameObject.Find ("Explosion(Clone)"));
		Assert.True (target == null);
		Assert.Equal (1, master.NumberOfEnemiesKilled);
		Assert.Equal (3, master.Score);
		Engine.Run (0.2f);
		Assert.Null (GameObject.Find ("Explosion(Clone)"));

		// With DifficultyLevel 0 and DisableInRelaxed set, a new instance is expected to remove
		// itself in its first frame.
		PlayerPrefs.SetInt ("DifficultyLevel", 0);
		GameObject template = StageScene.Enemy (master, camera, player.ExplosionObj);
		template.GetComponent<EnemyScript> ().DisableInRelaxed = true;
		GameObject relaxed = Object.Instantiate (template);
		Engine.Frame (1f / 60f);
		Assert.True (relaxed == null);
	}

	[Fact]
	public void GeneratorWavesAndStageHelpers ()
	{
		Stage ();
		EnemyGenerator generator = StageScene.Add<EnemyGenerator> ("EnemyGenerator");
		generator.EnemyToSpawn = StageScene.Enemy (master, camera, player.ExplosionObj);
		// Untagged clones stay out of the Enemy tag search at the end; the two spawn spots split
		// ten spawns in 7.25 s evenly, with five at y 4.
		generator.EnemyToSpawn.tag = "Untagged";
		generator.EnemySpawnSpots = new GameObject[] { StageScene.Obj ("Spot0"), StageScene.Obj ("Spot1") };
		generator.EnemySpawnSpots[0].transform.position = new Vector3 (100f, 0f, 0f);
		generator.EnemySpawnSpots[1].transform.position = new Vector3 (100f, 4f, 0f);
		Engine.Run (7.25f);
		Assert.Equal (10, GameObject.FindObjectsByName ("Enemy(Clone)").Length);
		Assert.Equal (5, System.Array.FindAll (GameObject.FindObjectsByName ("Enemy(Clone)"), g => g.transform.position.y == 4f).Length);

		GameObject folder = StageScene.Obj ("Folder");
		EnemyFolder enemyFolder = StageScene.Add<EnemyFolder> ("EnemyFolder");
		enemyFolder.transform.position = new Vector3 (camera.position.x + 15f, 0f, 0f);
		enemyFolder.Folder = folder;
		GameObject boss = Enemy (camera.position.x + 30f);
		BossTimeOut timeOut = StageScene.Add<BossTimeOut> ("BossTimeOut");
		boss.GetComponent<EnemyScript> ().IsBoss = true;
		timeOut.bossEnemyScript = boss.GetComponent<EnemyScript> ();
		timeOut.transform.position = new Vector3 (camera.position.x + 14f, 0f, 0f);
		DeleteEveryEnemy deleter = StageScene.Add<DeleteEveryEnemy> ("DeleteEveryEnemy");
		deleter.transform.position = new Vector3 (camera.position.x + 40f, 0f, 0f);
		Engine.Frame (1f / 60f);
		// The folder starts hidden and is shown within 0.7 s, which also removes the EnemyFolder
		// component; in the same span BossTimeOut sets the boss Health to 0, and DeleteEveryEnemy
		// later clears the stray and then itself.
		Assert.False (folder.activeSelf);
		Engine.Run (0.7f);
		Assert.True (folder.activeSelf && enemyFolder.GetComponent<EnemyFolder> () == null);
		Assert.Equal (0f, boss.GetComponent<EnemyScript> ().Health);
		GameObject stray = Enemy (camera.position.x + 50f);
		Engine.Run (5f);
		Assert.True (stray == null && deleter == null);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Enemy"));
	}

	[Fact]
	public void CrosshairGrabsHoldsAndThrowsForCombos ()
	{
		Stage ();
		camera.position = new Vector3 (100f, 0f, -10f);
		Engine.Frame (1f / 60f);
		Transform crosshair = player.Crosshair.transform;
		GameObject held = Enemy (crosshair.position.x, crosshair.position.y);
		Engine.Run (0.1f);
		Assert.Equal (1, held.GetComponent<EnemyScript> ().GrabbedMode);
		Assert.Same (crosshair, held.transform.parent);
		Enemy (crosshair.position.x, crosshair.position.y);
		Enemy (crosshair.position.x, crosshair.position.y);
		Engine.Run (0.1f);
		// Enemies that meet the held one are killed for 50 points in total; Grab throws it,
		// setting GrabbedMode to 2, and its hit on the enemy ahead adds 225. HighestCombo stays 0
		// until the thrown enemy is gone, then records 3.
		Assert.Equal (50, master.Score);
		Assert.Equal (2, master.NumberOfEnemiesKilled);
		GameObject ahead = Enemy (crosshair.position.x + 3f, crosshair.position.y);
		Engine.Frame (1f / 60f);
		Tap ("Grab");
		Assert.Equal (2, held.GetComponent<EnemyScript> ().GrabbedMode);
		Engine.Run (0.5f);
		Assert.True (ahead == null);
		Assert.Equal (50 + 225, master.Score);
		Assert.Equal (0, master.HighestCombo);
		Engine.Run (3f);
		Assert.True (held == null);
		Assert.Equal (3, master.HighestCombo);
	}
}

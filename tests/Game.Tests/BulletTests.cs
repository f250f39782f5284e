/*
 * Exercises enemy bullets, lasers, barriers and pickups against a staged player, game master and
 * camera. BulletStage adds an audio source named SFX1_BulletSpray1 on top of Stage. EnemyBullet
 * builds a bullet with a sprite child, and FiringEnemy asks Enemy for a stationary enemy at camera
 * x + 12 with such a bullet one unit to its left. Tests then step Engine.Run or Engine.Frame and
 * check score, deaths, parenting and transforms, with each expected value depending on the earlier
 * runs of the same test.
 */
using UnityEngine;
using Xunit;

public class BulletTests : Frame
{
	GameObject EnemyBullet (Transform parent)
	{
		// The trailing false is expected to leave the bullet inactive, which is why later tests
		// call SetActive(true) only after configuring it.
		GameObject go = StageScene.Obj ("EnemyBullet", parent, "EnemyBullet", false);
		go.AddComponent<AudioSource> ();
		StageScene.Add<SpriteRenderer> ("Model", go.transform, "BulletModel");
		return go;
	}

	void BulletStage ()
	{
		Stage ();
		StageScene.Add<AudioSource> ("SFX1_BulletSpray1");
	}

	EnemyBulletScript FiringEnemy (float y)
	{
		GameObject enemy = Enemy (camera.position.x + 12f, y);
		// Speed 0 on the first movement stamp keeps the enemy where it spawned, so the bullet's
		// starting point stays fixed.
		enemy.GetComponent<EnemyScript> ().MovementStamps[0].Speed = 0f;
		GameObject bullet = EnemyBullet (enemy.transform);
		bullet.transform.localPosition = new Vector3 (-1f, 0f, 0f);
		EnemyBulletScript b = bullet.AddComponent<EnemyBulletScript> ();
		// With ActivateTimer at 0.5, between 0.3 and 0.6 the bullet goes from active but invisible
		// to visible and unparented.
		b.ActivateTimer = 0.5f;
		b.MovementSpeed = 5f;
		return b;
	}

	[Fact]
	public void EnemyBulletWaitsForItsSpawnerGrazesOnceAndHitsThePlayer ()
	{
		BulletStage ();
		// The enemy at y = 1 fires past the player: after 2.8 the score is 3 and the player is
		// alive, and within another second the bullet is destroyed.
		EnemyBulletScript grazing = FiringEnemy (1f);
		Engine.Run (0.3f);
		Assert.True (grazing.gameObject.activeSelf);
		Assert.False (grazing.thisSpriteRenderer.enabled);
		Engine.Run (0.3f);
		Assert.True (grazing.thisSpriteRenderer.enabled);
		Assert.Null (grazing.transform.parent);
		Engine.Run (2.2f);
		Assert.Equal (3, master.Score);
		Assert.False (player.CurrentlyDead);
		Engine.Run (1f);
		Assert.True (grazing == null);

		// The enemy at y = 0 fires straight at the player, which kills it and costs a life, while
		// the score still rises by 3 to 6.
		EnemyBulletScript hitting = FiringEnemy (0f);
		Engine.Run (2.8f);
		Assert.True (player.CurrentlyDead);
		Assert.Equal (1, master.LivesLost);
		Assert.Equal (6, master.Score);
	}

	[Fact]
	public void SelfDestructingBulletHitsOnlyHalfASecondAfterItStarts ()
	{
		BulletStage ();
		GameObject go = EnemyBullet (camera);
		// The bullet starts 0.8 to the right of CenterOfRoy and moves at 1.5; the player must be
		// alive at 0.45 and dead by 0.75.
		go.transform.position = GameObject.FindGameObjectWithTag ("CenterOfRoy").transform.position + new Vector3 (0.8f, 0f, 0f);
		EnemyBulletScript b = go.AddComponent<EnemyBulletScript> ();
		b.NoParentScriptStartAutomatically = true;
		b.SelfDestructWhenNearPlayer = true;
		b.MatchGameCam = true;
		b.MovementSpeed = 1.5f;
		go.SetActive (true);
		Engine.Run (0.45f);
		Assert.False (player.CurrentlyDead);
		Engine.Run (0.3f);
		Assert.True (player.CurrentlyDead);
	}

	[Fact]
	public void BulletStampsTurnAndWrapItAndSpraysDriveTheTimer ()
	{
		BulletStage ();
		StationaryBulletSpray spray = StageScene.Add<StationaryBulletSpray> ("Spray");
		GameObject go = EnemyBullet (camera);
		go.transform.localPosition = new Vector3 (0f, 4f, 10f);
		EnemyBulletScript b = go.AddComponent<EnemyBulletScript> ();
		b.thisBulletSprayScript = spray;
		b.ActivateTimer = 0.5f;
		b.MatchGameCam = true;
		b.AdvancedMovement = true;
		// The first stamp holds still for 0.2 at default speed, and the second moves at 10 for 2
		// seconds with flip and screen loop; nothing moves before 0.45, by 1.95 x is between −11.3
		// and −5 and still under the camera, and by 2.95 the bullet is gone.
		b.MovementStamps = new EnemyBulletScript.MovementStamp[] {
			new EnemyBulletScript.MovementStamp { Duration = 0.2f },
			new EnemyBulletScript.MovementStamp { Duration = 2f, Speed = 10f, FlipDirection = true, ScreenLoop = true } };
		go.SetActive (true);
		Engine.Run (0.45f);
		Assert.Equal (new Vector3 (0f, 4f, 10f), go.transform.localPosition);
		Engine.Run (1.5f);
		Assert.InRange (go.transform.localPosition.x, -11.3f, -5f);
		Assert.Same (camera, go.transform.parent);
		Engine.Run (1f);
		Assert.True (go == null);
	}

	[Fact]
	public void LasersAndBarriers ()
	{
		BulletStage ();
		BouncingLaserScript bouncing = StageScene.Add<BouncingLaserScript> ("Bouncing");
		bouncing.XLimits = new Vector2 (-3f, 3f);
		bouncing.YLimits = new Vector2 (-2f, 2f);
		bouncing.Speed = 0.1f;
		LockOnLaserScript lockOn = StageScene.Add<LockOnLaserScript> ("LockOn");
		lockOn.transform.position = new Vector3 (10f, 4f, 0f);
		lockOn.PlayerTrans = player.transform;
		lockOn.Speed = 2f;
		float minX = 0f, maxX = 0f;
		// 300 frames of 1/60 give 5 seconds for the bouncing laser to reach both x limits near ±3,
		// overshooting 3 by less than 0.15 and y by less than 0.1, while the lock-on laser closes
		// to within 0.1 of the player.
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame (1f / 60f);
			minX = Mathf.Min (minX, bouncing.transform.localPosition.x);
			maxX = Mathf.Max (maxX, bouncing.transform.localPosition.x);
			Assert.InRange (bouncing.transform.localPosition.y, -2.1f, 2.1f);
		}
		Assert.True (minX < -2.9f && maxX > 2.9f && maxX < 3.15f);
		Assert.True (Vector3.Distance (lockOn.transform.position, player.transform.position) < 0.1f);

		GameObject smoke = Engine.Prefab (StageScene.Obj ("Smoke"));
		BarrierScript blocker = StageScene.Add<BarrierScript> ("Blocker");
		blocker.SmokeObj = smoke;
		blocker.gameObject.AddComponent<BoxCollider2D> ();
		blocker.transform.position = new Vector3 (camera.position.x + 5f, 8f, 0f);
		GameObject shot = Object.Instantiate (player.BulletObj, blocker.transform.position, Quaternion.identity);
		// A plain barrier destroys the shot and spawns a smoke clone.
		Engine.Run (0.05f);
		Assert.True (shot == null);
		Assert.NotNull (GameObject.Find ("Smoke(Clone)"));
		// With DualDirectionBasedOnY, a bullet 0.3 above the barrier turns to 30 degrees and one
		// 0.3 below turns to 330, which is −30, after two frames.
		blocker.RedirectBullet = true;
		blocker.DualDirectionBasedOnY = true;
		blocker.DirectionToRedirect = 30f;
		GameObject above = Object.Instantiate (player.BulletObj, blocker.transform.position + new Vector3 (0f, 0.3f, 0f), Quaternion.identity);
		GameObject below = Object.Instantiate (player.BulletObj, blocker.transform.position - new Vector3 (0f, 0.3f, 0f), Quaternion.identity);
		Engine.Frame (1f / 60f);
		Engine.Frame (1f / 60f);
		Assert.InRange (above.transform.localEulerAngles.z, 29.9f, 30.1f);
		Assert.InRange (below.transform.localEulerAngles.z, 329.9f, 330.1f);
	}

	ItemScript Item (ItemScript.ItemType type, float y)
	{
		// Places the item 5 units left of the camera at height y, worth 100 points, with orb and
		// icon children and an AudioSource.
		ItemScript item = StageScene.Add<ItemScript> (type.ToString ());
		item.ThisItem = type;
		item.PointValue = 100;
		item.MovementSpeed = 5f;
		item.OrbObj = StageScene.Obj ("Orb", item.transform);
		item.OrbObj.AddComponent<MeshRenderer> ();
		item.Icon = StageScene.Obj ("Icon", item.transform);
		item.gameObject.AddComponent<AudioSource> ();
		item.transform.position = new Vector3 (camera.position.x - 5f, y, 0f);
		return item;
	}

	[Fact]
	public void ItemsPayOnceGrowFadeAndGo ()
	{
		BulletStage ();
		ItemScript bonus = Item (ItemScript.ItemType.PointBonus, 0f);
		ItemScript life = Item (ItemScript.ItemType.ExtraLife, 0f);
		// The bonus and the life share y = 0, while the spreader at y = 3 stays untouched until it
		// is moved.
		ItemScript spreader = Item (ItemScript.ItemType.Spreader, 3f);
		Engine.Run (1f);
		// After 1 second the bonus has paid 100 and is grabbed, the life item is destroyed and
		// OrbFader is mid-fade in −0.1 to 0.9; 0.6 later the bonus is gone and the score is still
		// 100.
		Assert.Equal (100, master.Score);
		Assert.True (bonus.Grabbed && life == null && !player.ItemSpreader);
		Assert.InRange (bonus.OrbFader, -0.1f, 0.9f);
		Engine.Run (0.6f);
		Assert.True (bonus == null);
		Assert.Equal (100, master.Score);
		// Moved to camera x − 9, the spreader is grabbed within a frame; one Fire then yields
		// three bullets until the effect ends by 10.1.
		spreader.transform.position = new Vector3 (camera.position.x - 9f, 0f, 0f);
		Engine.Frame (1f / 60f);
		Assert.True (player.ItemSpreader);
		Tap ("Fire");
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Bullet").Length);
		Engine.Run (10.1f);
		Assert.False (player.ItemSpreader);

		Engine.Reset ();
		// These prefs are set before BulletStage builds the game master; in that mode the extra
		// life raises ArcadeLives from 2 to 3.
		PlayerPrefs.SetInt ("GameMode", 1);
		PlayerPrefs.SetInt ("ArcadeLives", 2);
		BulletStage ();
		master.TitleStageOverride = true;
		Item (ItemScript.ItemType.ExtraLife, 0f);
		Engine.Run (1.5f);
		Assert.Equal (3, master.ArcadeLives);
	}
}

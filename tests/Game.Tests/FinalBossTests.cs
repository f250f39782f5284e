/*
 * Exercises the three late boss fights and their camera helpers by placing trigger objects ahead
 * of the camera, running the engine, and checking positions, health, score and active flags. Cup
 * builds a tea-cup enemy template bound to the Waicluse manager and instantiates one copy, so each
 * cup is a separate enemy with its own flight state.
 */
using UnityEngine;
using Xunit;

public class FinalBossTests : Frame
{
	[Fact]
	public void ThanatosFightMovesTheBossAndTakes3DShots ()
	{
		Stage ();
		// Only S3 is active, and the first frame is expected to set the master Stage to its index,
		// 3.
		master.Stages = new GameObject[] { Off ("S0"), Off ("S1"), Off ("S2"), StageScene.Obj ("S3") };
		At ("BackgroundCamera", 0f, 0f, -100f).tag = "CurrentBackgroundCamera";
		ThanatosBossManager t = StageScene.Add<ThanatosBossManager> ("ThanatosManager", null, "ThanatosBossManager");
		t.transform.position = new Vector3 (14f, 0f, 0f);
		t.ThanatosHolderTrans = At ("Thanatos", 0f, 0f, -70f);
		t.CameraTrans = At ("Rig", 0f, 5f, -100f);
		t.CameraCenter = At ("RigCenter", 0f, 0f, -100f);
		t.ThanatosPositions = new Transform[] { At ("Pos0", 0f, 0f, -70f), At ("Pos1", 3f, 0f, -70f) };
		t.CameraSpeed = 2f;
		t.ThanatosSpeed = 3f;
		t.ThanatosHealth = 2;
		t.ThanatosBody = StageScene.Add<MeshRenderer> ("ThanatosBody");
		t.PlayerScr = player;
		t.ThanatosBossAnimation = StageScene.Obj ("ThanatosAnimation");
		t.HealthDisplay = Bar ();
		t.thisGameMaster = master;
		t.ThanatosBossEnd = At ("ThanatosEnd", 500f);
		ThanatosCameraFocus focus = StageScene.Add<ThanatosCameraFocus> ("Focus");
		focus.Thanatos = t.ThanatosHolderTrans;
		player.AutoTarget3DBulletsInCenter = true;
		player.AutoTarget3DObject = t.ThanatosHolderTrans.gameObject;
		player.BulletObj3D.GetComponent<BulletScript> ().ThanatosBoss = true;
		Engine.Frame (1f / 60f);
		Assert.False (t.ThanatosBossAnimation.activeSelf);
		Assert.Equal (3, master.Stage);
		Engine.Run (0.5f);
		Assert.True (t.BossActive && t.HealthDisplay.gameObject.activeSelf && t.ThanatosBossAnimation.activeSelf && player.ThreeDee);
		// With the Thanatos holder at z -70, the focus is expected to face -z.
		Assert.True (Vector3.Distance (focus.transform.forward, new Vector3 (0f, 0f, -1f)) < 0.01f);
		Engine.Run (3.5f);
		// After 4 s the holder is moving toward Pos1 at x 3, and the rig has dropped from y 5
		// toward its center at y 0.
		Assert.Equal (1, t.CurrentPosition);
		Assert.InRange (t.ThanatosHolderTrans.position.x, 2f, 3f);
		Assert.InRange (t.CameraTrans.position.y, 0f, 0.1f);
		player.transform.localPosition = new Vector3 (0f, 0f, 10f);
		Tap ("Fire");
		Assert.True (player.AutoTarget3DCrosshair.activeSelf);
		Engine.Run (1.5f);
		// Each hit lowers ThanatosHealth by one, and the score reads 5 after the first hit; after
		// the second, the fight ends at 5010 points with the bar hidden and the camera just short
		// of ThanatosEnd at x 500.
		Assert.Equal (1, t.ThanatosHealth);
		Assert.Equal (5, master.Score);
		Tap ("Fire");
		Engine.Run (1.5f);
		Assert.Equal (5010, master.Score);
		Assert.InRange (camera.position.x, 488f, 489f);
		Assert.False (t.HealthDisplay.gameObject.activeSelf);
	}

	GameObject Cup (WaicluseBossManager boss, GameObject background, float y)
	{
		GameObject template = StageScene.Enemy (master, camera, player.ExplosionObj);
		EnemyScript e = template.GetComponent<EnemyScript> ();
		e.Health = 1f;
		e.TeaCup = true;
		e.FlyToBackgroundObject = true;
		e.BackgroundObject = background;
		e.BackgroundCamera = camera;
		e.WaicluseBossManage = boss;
		// Speed 0 keeps each cup in place until it is hit; after that it flies to the background
		// object at 20 units per second.
		e.MovementStamps[0].Speed = 0f;
		e.FlyToSpeed = 20f;
		return Object.Instantiate (template, new Vector3 (camera.position.x + 3f, y, 0f), Quaternion.identity);
	}

	[Fact]
	public void WaicluseCountsTeaCupsFlownIntoTheBackground ()
	{
		Stage ();
		GameObject background = StageScene.Obj ("Teapot");
		background.transform.position = new Vector3 (3f, 0f, 30f);
		// The crosshair collider is off so the cups are not grabbed the way enemies are in the
		// crosshair test.
		player.Crosshair.GetComponent<Collider2D> ().enabled = false;
		WaicluseBossManager w = StageScene.Add<WaicluseBossManager> ("Waicluse");
		w.transform.position = new Vector3 (12f, 0f, 0f);
		w.TeaCupsToBeat = 2;
		w.BossEnd = StageScene.Obj ("BossEnd");
		w.BossEnd.transform.position = new Vector3 (50f, 0f, 0f);
		w.HealthDisplay = Bar ();
		w.thisGameMaster = master;
		GameObject[] cups = { Cup (w, background, 2f), Cup (w, background, -2f), Cup (w, background, 4f), Cup (w, background, -4f) };
		TeaCupAnalyzer analyzer = StageScene.Add<TeaCupAnalyzer> ("Analyzer");
		analyzer.TeaCups = new EnemyScript[] { cups[0].GetComponent<EnemyScript> (), cups[1].GetComponent<EnemyScript> (), cups[3].GetComponent<EnemyScript> () };
		analyzer.TeaCupsThrownTracker = new bool[3];
		analyzer.TeaPlates = new GameObject[] { StageScene.Obj ("Plate0"), StageScene.Obj ("Plate1"), StageScene.Obj ("Plate2") };
		analyzer.Cutscene = Off ("TeaCutscene");
		Engine.Frame (1f / 60f);
		Assert.True (w.HealthDisplay.gameObject.activeSelf);
		// TeaCupsToBeat of 2 becomes the health bar value.
		Assert.Equal (2f, w.HealthDisplay.TrueHealthValue);
		foreach (int i in new[] { 0, 2 })
		{
			Object.Instantiate (player.BulletObj, cups[i].transform.position, Quaternion.identity);
			Engine.Run (0.05f);
		}
		Assert.True (cups[0].GetComponent<EnemyScript> ().FlyToActive);
		Assert.Null (cups[0].transform.parent);
		Assert.True (cups[2].GetComponent<EnemyScript> ().FlyToActive);
		Vector3 flying = cups[0].transform.position;
		Object.Instantiate (player.BulletObj, flying, Quaternion.identity);
		Engine.Run (0.05f);
		// At 20 units per second a cup covers 20 × 0.05 = 1 unit in one 0.05 s run, so a second
		// bullet on a flying cup must not stop it.
		Assert.InRange (Vector3.Distance (cups[0].transform.position, flying), 0.5f, 1.5f);
		Engine.Run (2f);
		Assert.Equal (2, w.TeaCupCount);
		Assert.True (cups[0] == null && cups[2] == null);
		Assert.Equal (2, master.NumberOfEnemiesKilled);
		// Two cups reaching the background beat Waicluse: two kills, 5000 points, the bar hidden,
		// and the camera placed at BossEnd x 50, where it stays.
		Assert.Equal (5000, master.Score);
		Assert.False (w.HealthDisplay.gameObject.activeSelf);
		Assert.Equal (50f, camera.position.x);
		Engine.Run (0.5f);
		Assert.Equal (50f, camera.position.x);
		// The analyzer tracks cups 0, 1 and 3, and only cup 0 has been thrown, so the analyzer
		// must still exist.
		Assert.True (analyzer != null);

		// One bullet at the spot shared by cups 1 and 3 is expected to remove both; with every
		// tracked cup hit, the analyzer removes itself and the plates, shows the cutscene and adds
		// no score.
		cups[1].transform.position = cups[3].transform.position = camera.position + new Vector3 (3f, 0f, 10f);
		Object.Instantiate (player.BulletObj, cups[1].transform.position, Quaternion.identity);
		Engine.Run (0.05f);
		Assert.True (analyzer == null && cups[1] == null && cups[3] == null && analyzer.TeaPlates[0] == null);
		Assert.True (analyzer.Cutscene.activeSelf);
		Assert.Equal (5000, master.Score);
	}

	[Fact]
	public void FinalBossCameraAssistsAndTiltedAngles ()
	{
		Stage ();
		FinalBossScript boss = StageScene.Add<FinalBossScript> ("FinalBoss");
		boss.BackgroundCamera = At ("BackgroundCamera", 0f, 0f, -100f);
		boss.OuterEdgeAnimationCenter = At ("OuterEdge", 10f, 0f, -100f);
		boss.ShootingThanatosAnimationCenter = At ("Shooting", 20f, 0f, -100f);
		boss.OnGroundAnimationCenter = At ("OnGround", 0f, -50f, -100f);
		boss.ThanatosCenter = StageScene.Obj ("ThanatosCenter");
		boss.AutoAimCrosshair = StageScene.Obj ("AimCrosshair");
		boss.ThanatosCollisionSphere = StageScene.Obj ("Sphere");
		boss.ClownpieceMoon = StageScene.Obj ("Moon");
		boss.PlayerScr = player;
		boss.CastleTrans = At ("Castle", 200f, 0f);
		boss.CastleToppleTrans = At ("CastleTopple", 14f);
		boss.GameCameraTrans = camera;
		boss.ThanatosBulletSprays1 = new Transform[] { At ("Spray0", 0f), At ("Spray1", 1f) };
		boss.ThanatosBullet1 = Engine.Prefab (StageScene.Obj ("ThanatosBullet"));
		TiltedCameraManager rig = StageScene.Add<TiltedCameraManager> ("TiltedRig");
		rig.Angles = new Transform[] { At ("Angle0", 0f, 0f, 0f), At ("Angle1", 0f, 10f, 0f) };
		boss.camManager = rig;
		ThanatosAngleSwitch angle = StageScene.Add<ThanatosAngleSwitch> ("AngleSwitch");
		angle.thisTrans = At ("AngleMarker", 20f);
		angle.BossScript = boss;
		angle.PhaseToSwitchTo = 1;
		AssistCharactersScript assist = StageScene.Add<AssistCharactersScript> ("Assist");
		assist.HoverObj = StageScene.Obj ("Hover");
		assist.AttackObj = Off ("Attack");
		assist.AttackAnimator = StageScene.Add<Animator> ("AttackAnimator");
		assist.AttackTimeDelay = 1f;
		assist.AttackLength = 0.5f;
		assist.BossScript = boss;
		XoxilleCameraTarget xoxille = StageScene.Add<XoxilleCameraTarget> ("Xoxille");
		xoxille.transform.position = new Vector3 (60f, 0f, 0f);
		xoxille.GameCameraTrans = camera;
		xoxille.BackgroundCameraTrans = boss.BackgroundCamera;
		xoxille.XoxilleCamTarget = At ("XoxilleTarget", -30f, 0f, -100f);
		xoxille.BackgroundAnimation = StageScene.Add<Animator> ("BackgroundAnimation");
		xoxille.Speed = 4f;
		SwitchCameraAngle switcher = StageScene.Add<SwitchCameraAngle> ("SwitchAngle");
		switcher.transform.position = new Vector3 (30f, 0f, 0f);
		TiltedCameraManager rig2 = StageScene.Add<TiltedCameraManager> ("SecondRig");
		rig2.Angles = rig.Angles;
		switcher.camManager = rig2;
		switcher.AngleToChangeTo = 1;
		Engine.Run (1.1f);
		// By 1.1 s the background camera reaches OuterEdge at x 10, the sphere and moon are
		// hidden, the topple trigger at x 14 is gone with the castle sunk below y 0, and the
		// assist has switched to attack after its 1 s delay with one animator rebind.
		Assert.True (boss.BackgroundCamera.position.x > 9.9f);
		Assert.False (boss.ThanatosCollisionSphere.activeSelf || boss.ClownpieceMoon.activeSelf);
		Assert.True (boss.CastleToppleTrans == null && boss.CastleTrans.position.y < 0f);
		Assert.True (!assist.HoverObj.activeSelf && assist.AttackObj.activeSelf);
		Assert.Equal (1, assist.AttackAnimator.rebindCount);
		Engine.Run (0.5f);
		// After AttackLength 0.5 the assist is back to hover; the angle switch at x 20 then moves
		// the boss to phase 1 and removes itself.
		Assert.True (assist.HoverObj.activeSelf && !assist.AttackObj.activeSelf);
		Engine.Run (0.1f);
		Assert.Equal (1, boss.BossPhase);
		Assert.True (angle == null);
		Engine.Run (1.5f);
		// In phase 1 the rig moves toward Angle1 at y 10, the sphere and moon return, more than
		// ten ThanatosBullet clones exist, and no further rebind happens.
		Assert.InRange (rig.transform.position.y, 9f, 10f);
		Assert.True (boss.ThanatosCollisionSphere.activeSelf && boss.ClownpieceMoon.activeSelf);
		Assert.True (GameObject.FindObjectsByName ("ThanatosBullet(Clone)").Length > 10);
		Assert.Equal (1, assist.AttackAnimator.rebindCount);
		Assert.Equal (0, rig2.CurrentAngle);
		Engine.Run (2f);
		// The second rig keeps angle 0 until the switcher at x 30 fires, then takes angle 1 and
		// rises toward y 10.
		Assert.True (switcher == null);
		Assert.Equal (1, rig2.CurrentAngle);
		Assert.InRange (rig2.transform.position.y, 5f, 10f);
		// Phase 2 is set directly; within 5 s the player's auto-target must point at
		// ThanatosCenter and AutoAimCrosshair, Xoxille's background animation must stop, and the
		// castle must be gone.
		boss.BossPhase = 2;
		Engine.Run (5f);
		Assert.Same (boss.ThanatosCenter, player.AutoTarget3DObject);
		Assert.Same (boss.AutoAimCrosshair, player.AutoTarget3DCrosshair);
		Assert.False (xoxille.BackgroundAnimation.enabled);
		Assert.True (boss.CastleTrans == null);
	}
}

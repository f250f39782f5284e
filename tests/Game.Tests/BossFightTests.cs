/*
 * Drives the game's boss encounters through scripted time steps and asserts the state each boss
 * reaches along the way. Each test builds its stage with Stage, wires the boss fields to
 * StageScene objects, then alternates Engine.Run or Engine.Frame with bullets from Shoot, enemies
 * from Enemy or dialogue taps. Between steps it checks phase, score, health bar and camera. Target
 * places a hittable object on the x axis and Shoot drops player bullets onto it. Score, phase and
 * elapsed time accumulate within a test, so every expected number depends on all earlier steps of
 * that test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossFightTests : Frame
{
	/// <summary>
	/// Each bullet is spawned directly on the target and followed by one 0.05 run, so it is
	/// resolved before the next one appears; Shoot(t, 3) adds three such runs to the test's
	/// timeline.
	/// </summary>
	void Shoot (Transform target, int bullets)
	{
		for (int i = 0; i < bullets; i++)
		{
			Object.Instantiate (player.BulletObj, target.position, Quaternion.identity);
			Engine.Run (0.05f);
		}
	}

	/// <summary>
	/// Puts the named component at (x, 0, 0) with a BoxCollider2D for bullets to meet and an
	/// AudioSource, which the after-dark test reads back through GetComponent.
	/// </summary>
	T Target<T> (string name, float x) where T : MonoBehaviour, new()
	{
		T t = StageScene.Add<T> (name);
		t.transform.position = new Vector3 (x, 0f, 0f);
		t.gameObject.AddComponent<BoxCollider2D> ();
		t.gameObject.AddComponent<AudioSource> ();
		return t;
	}

	[Fact]
	public void XarvindoWakesFiresMovesThroughItsPhasesAndPaysOnce ()
	{
		Stage ();
		XarvindoBossScript boss = StageScene.Add<XarvindoBossScript> ("Xarvindo");
		boss.AutoAimBullet = Engine.Prefab (StageScene.Obj ("Aim1"));
		boss.AutoAimBullet2 = Engine.Prefab (StageScene.Obj ("Aim2"));
		boss.AutoAimBullet3 = Engine.Prefab (StageScene.Obj ("Aim3"));
		boss.AutoAimSpot1 = StageScene.Obj ("Spot1").transform;
		boss.AutoAimSpot2 = StageScene.Obj ("Spot2").transform;
		boss.AutoAimSpot3 = StageScene.Obj ("Spot3").transform;
		boss.Activator = StageScene.Obj ("Activator").transform;
		// With the Activator at x = 15, the boss must stay frozen at 0.5 and be awake by 0.7.
		boss.Activator.position = new Vector3 (15f, 0f, 0f);
		boss.XarvindoAnimation = StageScene.Add<Animator> ("XarvindoAnimation");
		// The three phase healths sum to 12, the TrueHealthValue expected once the boss wakes.
		boss.HealthPhases = new int[] { 3, 5, 4 };
		boss.XarvindoDeadSpot = StageScene.Obj ("DeadSpot").transform;
		boss.XarvindoDeadSpot.position = new Vector3 (200f, 0f, 0f);
		boss.HealthDisplay = Bar ();
		boss.thisGameMaster = master;
		XarvindoBossTarget target = Target<XarvindoBossTarget> ("XarvindoTarget", 5f);
		target.thisRender = target.gameObject.AddComponent<MeshRenderer> ();
		target.ExplosionObjShort = player.ExplosionObj;
		target.MyBoss = boss;
		Engine.Run (0.5f);
		// At the 0.5 mark the animation speed is still 0 and the health bar hidden; by 0.7 the
		// speed is 1.
		Assert.Equal (0f, boss.XarvindoAnimation.speed);
		Assert.False (boss.HealthDisplay.gameObject.activeSelf);
		Engine.Run (0.2f);
		Assert.Equal (1f, boss.XarvindoAnimation.speed);
		Assert.Equal (12f, boss.HealthDisplay.TrueHealthValue);
		Engine.Run (0.9f);
		// By 1.6 in total exactly one Aim1 clone exists.
		Assert.Single (GameObject.FindObjectsByName ("Aim1(Clone)"));
		// The target is re-placed relative to the camera's current x rather than its starting x of
		// 5.
		target.transform.position = new Vector3 (camera.position.x + 5f, 0f, 0f);
		// Three hits empty the first phase of 3: the phase becomes 1, the score 9 (3 per hit) and
		// the target's _Brightness rises into 2–4.
		Shoot (target.transform, 3);
		Assert.Equal (1, boss.Phase);
		Assert.Equal (9, master.Score);
		Assert.InRange (target.thisRender.material.GetFloat ("_Brightness"), 2f, 4f);
		// An enemy dropped on the target moves the phase to 2 with no bullets, and the score rises
		// by 50, from 9 to 59.
		Enemy (target.transform.position.x, 0f);
		Engine.Run (0.05f);
		Assert.Equal (2, boss.Phase);
		Assert.Equal (59, master.Score);
		Engine.Run (0.1f);
		// Phase 2 produces Aim3 clones: two after 0.1, four after a further 1.2.
		Assert.Equal (2, GameObject.FindObjectsByName ("Aim3(Clone)").Length);
		Engine.Run (1.2f);
		Assert.Equal (4, GameObject.FindObjectsByName ("Aim3(Clone)").Length);
		target.transform.position = new Vector3 (camera.position.x + 5f, 0f, 0f);
		// 5074 is 59 plus five 3-point hits plus 5000; one step later the phase is 4, the bar is
		// hidden and the camera sits at 188–189, 12 short of the dead spot's x of 200.
		Shoot (target.transform, 5);
		Assert.Equal (5074, master.Score);
		Engine.Run (0.05f);
		Assert.Equal (4, boss.Phase);
		Assert.False (boss.HealthDisplay.gameObject.activeSelf);
		Assert.InRange (camera.position.x, 188f, 189f);

		// The second half rebuilds a boss that is never shot and reuses its own transform as
		// activator, dead spot and aim spots.
		Engine.Reset ();
		// The field is re-read so that later camera checks use the rebuilt scene's camera.
		camera = StageScene.Camera ();
		boss = StageScene.Add<XarvindoBossScript> ("Xarvindo");
		boss.Activator = boss.transform;
		boss.XarvindoAnimation = StageScene.Add<Animator> ("XarvindoAnimation");
		boss.HealthPhases = new int[] { 30, 50, 40 };
		boss.XarvindoDeadSpot = boss.transform;
		boss.HealthDisplay = Bar ();
		boss.AutoAimBullet = boss.AutoAimBullet2 = Engine.Prefab (StageScene.Obj ("Aim"));
		boss.AutoAimSpot1 = boss.AutoAimSpot2 = boss.AutoAimSpot3 = boss.transform;
		// With no damage dealt, the phase stays 0 through 83.9 and must reach 4 by 84.1; one
		// second later the camera x must be between −7.5 and −6.5.
		Engine.Run (83.9f);
		Assert.Equal (0, boss.Phase);
		Engine.Run (0.2f);
		Assert.Equal (4, boss.Phase);
		Engine.Run (1f);
		Assert.InRange (camera.position.x, -7.5f, -6.5f);
	}

	[Fact]
	public void XarvindoAfterDarkRidesTheCameraTakesHitsSwapsTheWorldAndLeaves ()
	{
		Stage ();
		DialogueManager manager = StageScene.Add<DialogueManager> ("DialogueManager");
		manager.DialogueBox = StageScene.Add<Image> ("Box");
		manager.DialogueText = StageScene.Add<Text> ("Text");
		manager.DialogueImage = StageScene.Add<Image> ("Portrait");
		// One portrait sprite and seven lines, L0 to L6, give the dialogue something to page
		// through.
		manager.DialogueImages = new Sprite[] { new Sprite () };
		NewDialogueKeyframe dialogue = StageScene.Add<NewDialogueKeyframe> ("Dialogue");
		dialogue.thisManager = manager;
		dialogue.thisPlayer = player;
		dialogue.Lines = new NewDialogueKeyframe.DialogueLine[7];
		for (int i = 0; i < 7; i++) dialogue.Lines[i] = new NewDialogueKeyframe.DialogueLine { Text = "L" + i };
		XarvindoAfterDarkScript x = Target<XarvindoAfterDarkScript> ("AfterDark", 40f);
		x.DialogueScript = dialogue;
		x.Health = 3f;
		x.ExplosionObjShort = player.ExplosionObj;
		x.thisRender = x.gameObject.AddComponent<MeshRenderer> ();
		x.BackgroundToDisable = StageScene.Obj ("Background");
		x.BackgroundCamera = StageScene.Add<UnityEngine.Camera> ("BackgroundCamera");
		x.Fader = StageScene.Add<Image> ("Fader");
		x.PitchWhite = new Sprite { name = "White" };
		x.PitchBlack = new Sprite { name = "Black" };
		// Each array ends with a null slot, so the world swap is also run against empty entries.
		x.ToDisable = new GameObject[] { StageScene.Obj ("OldSet"), null };
		x.ToDestroy = new GameObject[] { StageScene.Obj ("Rubble"), null };
		x.ToEnable = new GameObject[] { Off ("NewSet"), null };
		x.GameCamScript = camera.GetComponent<CameraScriptPlay> ();
		x.thisAudio = x.GetComponent<AudioSource> ();
		// The rubble reference is kept separately so that its destruction can be checked with
		// Unity's overloaded == null after the swap.
		GameObject rubble = x.ToDestroy[0];
		Engine.Frame (1f / 60f);
		// A bullet fired before the dialogue has finished must leave Health at 3.
		Object.Instantiate (player.BulletObj, x.transform.position, Quaternion.identity);
		Engine.Run (0.05f);
		Assert.Equal (3f, x.Health);
		// Five Fire taps and one frame must end the dialogue: phase 1 starts, the boss is parented
		// to the camera and the game camera script is switched off.
		for (int i = 0; i < 5; i++) Tap ("Fire");
		Engine.Frame (1f / 60f);
		Assert.Equal (1, x.Phase);
		Assert.Same (camera, x.transform.parent);
		Assert.False (x.GameCamScript.enabled);
		// Three hits take Health from 3 to 0, yet the phase stays 1; only the next hit moves it to
		// 2 and starts its audio.
		Shoot (x.transform, 3);
		Assert.Equal (0f, x.Health);
		Assert.Equal (1, x.Phase);
		Shoot (x.transform, 1);
		Assert.Equal (2, x.Phase);
		Assert.True (x.thisAudio.isPlaying);
		// Three seconds later the fader shows White, the background is off and the boss is scaled
		// past 50 on x; 1.1 after that, phase 3 has disabled OldSet, enabled NewSet and destroyed
		// Rubble.
		Engine.Run (3f);
		Assert.Equal ("White", x.Fader.sprite.name);
		Assert.False (x.BackgroundToDisable.activeSelf);
		Assert.True (x.transform.localScale.x > 50f);
		Engine.Run (1.1f);
		Assert.Equal (3, x.Phase);
		Assert.True (!x.ToDisable[0].activeSelf && x.ToEnable[0].activeSelf && rubble == null);
		// After 2.1 more the fader shows Black, the game camera script is back on and the boss
		// object itself is destroyed.
		Engine.Run (2.1f);
		Assert.Equal ("Black", x.Fader.sprite.name);
		Assert.True (x.GameCamScript.enabled);
		Assert.True (x == null);
	}

	[Fact]
	public void MontocleseStartsAfterItsDialogueAndPaysOnce ()
	{
		Stage ();
		MontocleseBossManager m = Target<MontocleseBossManager> ("Montoclese", 5f);
		m.Health = 8;
		m.thisRender = m.gameObject.AddComponent<MeshRenderer> ();
		m.ExplosionObjShort = player.ExplosionObj;
		m.EndOfBoss = StageScene.Obj ("EndOfBoss").transform;
		m.EndOfBoss.position = new Vector3 (300f, 0f, 0f);
		m.HealthDisplay = Bar ();
		m.DialogueToWaitFor = StageScene.Obj ("Dialogue");
		// While DialogueToWaitFor exists, the boss neither starts nor shows its bar; destroying it
		// starts both within 0.05.
		Engine.Run (0.2f);
		Assert.False (m.BossStarted || m.HealthDisplay.gameObject.activeSelf);
		Object.Destroy (m.DialogueToWaitFor);
		Engine.Run (0.05f);
		Assert.True (m.BossStarted && m.HealthDisplay.gameObject.activeSelf);
		Assert.Equal (125f, m.HealthDisplay.HealthValueDivider);
		m.transform.position = new Vector3 (camera.position.x + 5f, 0f, 0f);
		// Two hits take Health from 8 to 6, matched by TrueHealthValue 6 and a score of 6.
		Shoot (m.transform, 2);
		Assert.Equal (6, m.Health);
		Assert.Equal (6f, m.HealthDisplay.TrueHealthValue);
		// An enemy collision removes 5 Health (6 to 1) and adds 50 points, giving 56.
		Enemy (m.transform.position.x, 0f);
		Engine.Run (0.05f);
		Assert.Equal (1, m.Health);
		Assert.Equal (56, master.Score);
		// 5062 is 56 plus two 3-point hits plus 5000; the bar then hides and the camera ends at
		// 288, 12 short of EndOfBoss at 300.
		Shoot (m.transform, 2);
		Assert.Equal (5062, master.Score);
		Assert.False (m.HealthDisplay.gameObject.activeSelf);
		Assert.Equal (288f, camera.position.x, 0);
	}

	[Fact]
	public void MontocleseAndXarvindoWaitForTheDialogueThenExplode ()
	{
		Stage ();
		MontocleseXarvindoBattleScript b = Target<MontocleseXarvindoBattleScript> ("Battle", 5f);
		b.thisGameMaster = master;
		b.thisRender = b.gameObject.AddComponent<MeshRenderer> ();
		b.thisRender2 = StageScene.Add<MeshRenderer> ("SecondBody");
		b.ExplosionObjShort = player.ExplosionObj;
		b.ExplosionParticleObj = Engine.Prefab (StageScene.Obj ("Particles"));
		b.EndBoss = StageScene.Obj ("EndBoss").transform;
		b.EndBoss.position = new Vector3 (300f, 0f, 0f);
		b.GameCameraTrans = camera;
		b.ParentObj = StageScene.Obj ("BattleParent");
		// The boss is parented under ParentObj, and the checks at the end expect ParentObj to
		// outlive the boss.
		b.transform.parent = b.ParentObj.transform;
		b.Health = 3f;
		b.DialogueToWaitFor = StageScene.Add<NewDialogueKeyframe> ("Dialogue");
		// The wait target is a disabled keyframe; until its GameObject is destroyed, the animator
		// must hold speed 0 while the bar already shows.
		b.DialogueToWaitFor.enabled = false;
		b.BossAnimator = StageScene.Add<Animator> ("BossAnimator");
		b.HealthDisplay = Bar ();
		Engine.Run (0.2f);
		Assert.Equal (0f, b.BossAnimator.speed);
		Assert.True (b.HealthDisplay.gameObject.activeSelf);
		Object.Destroy (b.DialogueToWaitFor.gameObject);
		Engine.Run (0.05f);
		Assert.Equal (1, b.BossPhase);
		Assert.Equal (1f, b.BossAnimator.speed);
		b.transform.position = new Vector3 (camera.position.x + 5f, 0f, 0f);
		Shoot (b.transform, 1);
		// A single hit must also raise _Brightness on the second body's material, not only on
		// thisRender.
		Assert.InRange (b.thisRender2.material.GetFloat ("_Brightness"), 2f, 4f);
		Shoot (b.transform, 2);
		// Three hits on Health 3 give 5009, which is three 3-point hits plus 5000, along with
		// phase 2, a hidden bar, the camera at 288 against EndBoss at 300 and one Particles clone.
		Assert.Equal (5009, master.Score);
		Assert.Equal (2, b.BossPhase);
		Assert.False (b.HealthDisplay.gameObject.activeSelf);
		Assert.Equal (288f, camera.position.x, 0);
		Assert.Single (GameObject.FindObjectsByName ("Particles(Clone)"));
		Assert.True (b.ParentObj != null);
		// The boss object must be gone within 0.5 after the kill.
		Engine.Run (0.5f);
		Assert.True (b == null);
	}
}

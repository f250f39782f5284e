/*
 * Drives the dialogue components through staged frames and simulated input, then checks what the
 * text box, portrait, camera and follower scripts show at set times. Manager builds a
 * DialogueManager wired to fresh UI parts and the play camera. Dialogue builds a multi-line
 * keyframe bound to that manager and the player. Each test stages the scene first and then adds
 * followers that watch the same dialogue. The waits fix when each effect must have happened, so
 * changing one wait shifts what every later assertion sees.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : Frame
{
	/// <summary>
	/// Text, portrait, box, animator and camera script are all fresh objects here, so each
	/// assertion reads state set only by the dialogue under test.
	/// </summary>
	DialogueManager Manager ()
	{
		DialogueManager m = StageScene.Add<DialogueManager> ("DialogueManager");
		m.DialogueText = StageScene.Add<Text> ("DialogueText");
		m.DialogueImage = StageScene.Add<Image> ("Portrait");
		// The portrait checks look names up by speaker and expect Xarvindo and Waicluse from this
		// array, so the order of the entries is part of what is tested; the second entry has no
		// name, so no assertion can match it.
		m.DialogueImages = new Sprite[] { new Sprite { name = "Roy" }, new Sprite (), new Sprite { name = "Xarvindo" }, new Sprite { name = "Waicluse" } };
		m.DialogueBox = StageScene.Add<Image> ("Box");
		m.CurrentAnimation = StageScene.Add<Animator> ("StageAnimation");
		m.GameCamScript = camera.GetComponent<CameraScriptPlay> ();
		return m;
	}

	NewDialogueKeyframe Dialogue (DialogueManager m, int lines)
	{
		NewDialogueKeyframe d = StageScene.Add<NewDialogueKeyframe> ("Dialogue");
		d.thisManager = m;
		d.thisPlayer = player;
		d.Lines = new NewDialogueKeyframe.DialogueLine[lines];
		for (int i = 0; i < lines; i++)
			d.Lines[i] = new NewDialogueKeyframe.DialogueLine { Text = "Line " + i, Speaker = i % 2 == 0 ? DialogueManager.Speaker.Roy : DialogueManager.Speaker.Waicluse };
		return d;
	}

	[Fact]
	public void KeyframeLineOpensTheBoxWithThePortraitThenCloses ()
	{
		Stage ();
		DialogueManager m = Manager ();
		DialogueKeyframe k = StageScene.Add<DialogueKeyframe> ("Keyframe");
		k.transform.position = new Vector3 (14f, 0f, 0f);
		k.Dialogue = "Over there!";
		k.thisSpeaker = DialogueKeyframe.Speaker.Xarvindo;
		k.thisManager = m;
		k.Duration = 2f;
		// The line must still be hidden at 0.3 s and shown by 0.5 s, so the keyframe at x 14 is
		// expected to fire between those two checks.
		Engine.Run (0.3f);
		Assert.Equal ("", m.DialogueText.text);
		Assert.Equal (0f, m.DialogueBox.transform.localScale.y);
		Engine.Run (0.2f);
		// While the line is up, the stage animator is paused and the camera script keeps running;
		// a single frame of Fire is expected to resume the animator.
		Assert.False (m.CurrentAnimation.enabled);
		Assert.True (m.GameCamScript.enabled);
		Assert.Equal ("Over there!", m.DialogueText.text);
		Assert.Equal ("Xarvindo", m.DialogueImage.sprite.name);
		Input.Press ("Fire");
		Engine.Frame (0.02f);
		Input.Release ("Fire");
		Assert.True (m.CurrentAnimation.enabled);
		Engine.Run (0.5f);
		// The box must be nearly fully open half a second after the press; the further 1.6 s
		// brings total run time to 2.6 s, past the 2 s Duration counted from when the line
		// appeared.
		Assert.True (m.DialogueBox.transform.localScale.y > 0.9f);
		Engine.Run (1.6f);
		Assert.Equal ("", m.DialogueText.text);
	}

	[Fact]
	public void NewDialogueAdvancesWithFireAndFollowersTrackIt ()
	{
		Stage ();
		DialogueManager m = Manager ();
		NewDialogueKeyframe d = Dialogue (m, 3);
		DialogueCameraSwitch cams = StageScene.Add<DialogueCameraSwitch> ("CameraSwitch");
		cams.CameraAngles = new GameObject[] { StageScene.Obj ("AngleA"), StageScene.Obj ("AngleB") };
		cams.AngleForCurrentDialogue = new int[] { 0, 1, 0 };
		cams.thisDialogueScript = d;
		ChangeFaceDuringDialogue face = StageScene.Add<ChangeFaceDuringDialogue> ("Face");
		face.FaceToChange = face.gameObject.AddComponent<MeshRenderer> ();
		face.FaceToReplaceWith = new Material { name = "Angry" };
		face.thisDialogue = d;
		// The face swap is tied to line index 1, so it must happen on the first Fire tap, after
		// which the component is expected to remove itself.
		face.PointToChangeAt = 1;
		Engine.Run (0.1f);
		// The player cannot fire while dialogue runs, and the empty Bullet search below confirms
		// this after a tap.
		Assert.False (player.FireAllowed);
		Assert.Equal ("Line 0", m.DialogueText.text);
		Assert.True (cams.CameraAngles[0].activeSelf && !cams.CameraAngles[1].activeSelf);
		Tap ("Fire");
		Engine.Frame (1f / 60f);
		Assert.Equal ("Line 1", m.DialogueText.text);
		Assert.Equal ("Waicluse", m.DialogueImage.sprite.name);
		Assert.True (cams.CameraAngles[1].activeSelf && !cams.CameraAngles[0].activeSelf);
		Assert.Equal ("Angry", face.FaceToChange.material.name);
		Assert.True (face == null);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Bullet"));
		// The second tap shows the last line and the third ends the dialogue, which gives Fire
		// back to the player and disables the keyframe; the text clears 0.2 s later, and only then
		// does one tap produce exactly one bullet.
		Tap ("Fire");
		Tap ("Fire");
		Engine.Frame (1f / 60f);
		Assert.True (player.FireAllowed);
		Assert.False (d.enabled);
		Engine.Run (0.2f);
		Assert.Equal ("", m.DialogueText.text);
		Tap ("Fire");
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bullet"));
	}

	[Fact]
	public void LaterLinesSnapTheCameraSadFaceAndBossPoints ()
	{
		Stage ();
		DialogueManager m = Manager ();
		NewDialogueKeyframe d = Dialogue (m, 13);
		// No player is attached here, and DestroyWhenDone means the keyframe is expected to be
		// gone once its thirteenth line is dismissed.
		d.thisPlayer = null;
		d.DestroyWhenDone = true;
		GameObject enemy = Enemy (3f);
		enemy.transform.parent = camera;
		SnapCameraHere snap = StageScene.Add<SnapCameraHere> ("Snap");
		snap.SnapToTrans = StageScene.Obj ("SnapTo").transform;
		snap.SnapToTrans.position = new Vector3 (50f, 5f, 0f);
		snap.BackgroundCamTrans = StageScene.Obj ("BackgroundCamera").transform;
		snap.BackgroundCamAnim = snap.BackgroundCamTrans.gameObject.AddComponent<Animator> ();
		snap.AYA = StageScene.Obj ("AYA", null, "Untagged", false);
		snap.thisDialogue = d;
		SadFaceInSceneB sad = StageScene.Add<SadFaceInSceneB> ("Sad");
		sad.InterludeGirlA = sad.gameObject.AddComponent<MeshRenderer> ();
		sad.SadGirlFace = new Material { name = "Sad" };
		sad.thisDialogue = d;
		BossDialogueAnimationManager boss = StageScene.Add<BossDialogueAnimationManager> ("BossAnimation");
		boss.TransformPoints = new GameObject[] { StageScene.Obj ("P0"), StageScene.Obj ("P1"), StageScene.Obj ("P2") };
		boss.TransformPoints[1].transform.position = new Vector3 (0f, 10f, 0f);
		boss.BossObject = StageScene.Obj ("Boss");
		boss.Speed = 5f;
		boss.CurrentMode = BossDialogueAnimationManager.AnimationMode.Active;
		boss.LockToCameraX = true;
		boss.XOffset = 3f;
		boss.CameraObj = camera;
		boss.ParentObj = StageScene.Obj ("BossParent").transform;
		Engine.Frame (1f / 60f);
		// Within one frame, the enemy parented to the camera is expected to be cleared, the
		// background camera moved to (50, 5, 0) and its animator stopped.
		Assert.True (enemy == null);
		Assert.Equal (new Vector3 (50f, 5f, 0f), snap.BackgroundCamTrans.position);
		Assert.False (snap.BackgroundCamAnim.enabled);
		// After five taps AYA is shown, after twelve the sad face is applied, and the thirteenth
		// tap ends the dialogue.
		for (int i = 0; i < 5; i++) Tap ("Fire");
		Assert.True (snap.AYA.activeSelf);
		for (int i = 0; i < 7; i++) Tap ("Fire");
		Assert.Equal ("Sad", sad.InterludeGirlA.material.name);
		Tap ("Fire");
		Engine.Frame (1f / 60f);
		Assert.True (d == null);
		// The boss heads for P1 at y 10 at Speed 5 and must not overshoot it, while its parent
		// follows camera x plus XOffset 3.
		Assert.InRange (boss.BossObject.transform.position.y, 9f, 10f);
		Assert.Equal (camera.position.x + 3f, boss.ParentObj.position.x);
	}

	[Fact]
	public void SubtitlesAreShownLoggedAndCarriedToTheNextScene ()
	{
		// The registered builder adds a log named NextLog when Next loads, and the last assertion
		// compares that log with this scene's log.
		SceneManager.Register ("Next", () => StageScene.Add<DialogueLog> ("NextLog"));
		PlayerPrefs.SetString ("SavedDialogueLog", "Earlier");
		DialogueLog log = StageScene.Add<DialogueLog> ("DialogueLog");
		SubtitleScript sub = StageScene.Add<SubtitleScript> ("Subtitles");
		sub.SubtitleDisplay = StageScene.Add<Text> ("Subtitle");
		sub.DialogueLogScript = log;
		sub.SubtitleLines = new SubtitleScript.SubtitleLine[] {
			new SubtitleScript.SubtitleLine { Line = "Hi", Time = 1f },
			new SubtitleScript.SubtitleLine { Line = "Bye", Time = 1f } };
		DialogueVoices voices = StageScene.Add<DialogueVoices> ("Voices");
		voices.gameObject.AddComponent<AudioSource> ();
		voices.Voices = new AudioClip[] { new AudioClip { name = "V0" }, new AudioClip { name = "V1" } };
		voices.CurrentVoice = 1;
		voices.Timer = 1f;
		InterludeDialogueDelay delay = StageScene.Add<InterludeDialogueDelay> ("Delay");
		delay.DialogueHolder = StageScene.Obj ("DialogueHolder", null, "Untagged", false);
		delay.DialogueCamera = StageScene.Obj ("DialogueCamera", null, "Untagged", false);
		PlayerPrefs.SetInt ("Stage", 1);
		InterludeGirlsManager girls = StageScene.Add<InterludeGirlsManager> ("Girls");
		girls.SaveSceneOverride = true;
		girls.Offset = 1;
		girls.Scenes = new GameObject[] { StageScene.Obj ("Scene0"), StageScene.Obj ("Scene1"), StageScene.Obj ("Scene2", null, "Untagged", false) };
		AudioSource voice = voices.GetComponent<AudioSource> ();
		Engine.Run (0.5f);
		Assert.Equal ("Hi", sub.SubtitleDisplay.text);
		Assert.True (voice.isPlaying);
		Assert.Equal ("V1", voice.clip.name);
		Assert.InRange (voice.time, 0.01f, 40f);
		Assert.Equal (1f, voice.volume);
		// With Stage 1 and Offset 1, only Scenes[2] is expected to survive and be active, and the
		// other two are removed.
		Assert.True (girls.Scenes[0] == null && girls.Scenes[1] == null && girls.Scenes[2].activeSelf);
		Engine.Run (0.7f);
		Assert.Equal ("Bye", sub.SubtitleDisplay.text);
		Assert.False (voice.isPlaying);
		Assert.False (delay.DialogueHolder.activeSelf);
		Engine.Run (1f);
		Assert.True (delay == null && delay.DialogueHolder.activeSelf && delay.DialogueCamera.activeSelf);
		Assert.Equal ("", sub.SubtitleDisplay.text);
		Assert.True (sub == null);
		// The expected log lists the newest subtitle first, each quoted and followed by a blank
		// line, then a dashed rule, then the text saved earlier under SavedDialogueLog.
		Assert.Equal ("\"Bye\"\n\n\"Hi\"\n\n-------------------------------\n\nEarlier", log.Log);

		LoadingScreen screen = StageScene.LoadingScreen ();
		screen.DialogueLogScript = log;
		screen.gameObject.SetActive (true);
		screen.LoadScene ("Next");
		Engine.Run (2f);
		Assert.Equal (log.Log, GameObject.Find ("NextLog").GetComponent<DialogueLog> ().Log);
	}
}

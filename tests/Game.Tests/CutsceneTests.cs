/*
 * Steps scripted cutscene, world-swap and audio components through time and through handlers
 * invoked by name. It asserts which objects, cameras, animators and audio sources end up active,
 * enabled, muted or playing. Each test adds the components it needs with StageScene and sets their
 * targets on or off with Off and Obj. It then runs Engine.Run or Engine.Frame, or calls handlers
 * directly or through SendMessage. Several tests put unrelated components in one scene and check
 * each separately, and expected times accumulate within a test.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class CutsceneTests : Frame
{
	[Fact]
	public void DimensionalShiftShowsTheLiveActionThenDialogueB ()
	{
		DimensionalShiftCutsceneManager d = StageScene.Add<DimensionalShiftCutsceneManager> ("DimensionalShift");
		d.DialogueScriptA = StageScene.Add<NewDialogueKeyframe> ("DialogueA");
		d.DialogueScriptA.thisManager = StageScene.Add<DialogueManager> ("Manager");
		d.DialogueScriptA.thisManager.DialogueBox = StageScene.Add<Image> ("Box");
		d.DialogueScriptA.thisManager.DialogueText = StageScene.Add<Text> ("Text");
		d.DialogueScriptA.thisManager.DialogueImage = StageScene.Add<Image> ("Portrait");
		d.DialogueScriptA.thisManager.DialogueImages = new Sprite[] { new Sprite () };
		// One line is enough for dialogue A; B shares the manager and lines but starts disabled so
		// that its later enabling can be observed.
		d.DialogueScriptA.Lines = new NewDialogueKeyframe.DialogueLine[] { new NewDialogueKeyframe.DialogueLine { Text = "A" } };
		d.DialogueScriptB = StageScene.Add<NewDialogueKeyframe> ("DialogueB");
		d.DialogueScriptB.thisManager = d.DialogueScriptA.thisManager;
		d.DialogueScriptB.Lines = d.DialogueScriptA.Lines;
		d.DialogueScriptB.enabled = false;
		d.LiveActionSegment = Off ("LiveAction");
		d.PhaseC = Off ("PhaseC");
		d.PhaseACamera = StageScene.Add<UnityEngine.Camera> ("PhaseACamera");
		d.PhaseCAnimation = StageScene.Add<Animator> ("PhaseCAnimation");
		d.WaicluseA = StageScene.Obj ("WaicluseA");
		d.WaicluseB = Off ("WaicluseB");
		// Nothing changes until Fire is tapped; then within one frame the live-action segment and
		// WaicluseB show, WaicluseA hides and the phase A camera clears to a solid colour.
		Engine.Run (0.5f);
		Assert.False (d.LiveActionSegment.activeSelf);
		Tap ("Fire");
		Engine.Frame (1f / 60f);
		Assert.True (d.LiveActionSegment.activeSelf && d.WaicluseB.activeSelf && !d.WaicluseA.activeSelf);
		Assert.Equal (CameraClearFlags.SolidColor, d.PhaseACamera.clearFlags);
		// PhaseC is switched on by hand; dialogue B must still be off 13.9 later and on by 14.1,
		// with the PhaseC animator frozen and WaicluseB already off.
		d.PhaseC.SetActive (true);
		Engine.Run (13.9f);
		Assert.False (d.DialogueScriptB.enabled);
		Assert.False (d.WaicluseB.activeSelf);
		Engine.Run (0.2f);
		Assert.True (d.DialogueScriptB.enabled);
		Assert.Equal (0f, d.PhaseCAnimation.speed);
	}

	[Fact]
	public void WaicluseTransformationPlaysVideoThenInterludeThenNewWorld ()
	{
		Transform camera = StageScene.Camera ();
		WaicluseTransformationManager w = StageScene.Add<WaicluseTransformationManager> ("Transformation");
		w.transform.position = new Vector3 (13f, 0f, 0f);
		w.OldWorld = StageScene.Obj ("OldWorld");
		w.NewWorld = Off ("NewWorld");
		w.ThreeDee = Off ("ThreeDee");
		w.GameCam = camera.GetComponent<UnityEngine.Camera> ();
		// The game camera starts disabled so that the final check shows the manager turning it
		// back on.
		w.GameCam.enabled = false;
		w.BackCam = StageScene.Add<UnityEngine.Camera> ("BackCam");
		w.LiveActionVideo = StageScene.Add<VideoPlayer> ("Video");
		// The video starts between 0.1 and 0.3 and the back camera goes off; by 3.3 the 3D set has
		// replaced the old world and the video is disabled; by 6.4 the new world has replaced the
		// 3D set, both cameras are on and the manager has deactivated itself.
		Engine.Run (0.1f);
		Assert.False (w.LiveActionVideo.isPlaying);
		Engine.Run (0.2f);
		Assert.True (w.LiveActionVideo.isPlaying);
		Assert.False (w.BackCam.enabled);
		Engine.Run (3f);
		Assert.True (w.ThreeDee.activeSelf && !w.OldWorld.activeSelf && !w.LiveActionVideo.enabled);
		Engine.Run (3.1f);
		Assert.True (w.NewWorld.activeSelf && !w.ThreeDee.activeSelf);
		Assert.True (w.GameCam.enabled && w.BackCam.enabled);
		Assert.False (w.gameObject.activeSelf);
	}

	[Fact]
	public void XarvindoDefeatedEventsStopScrollersClearAndGoOutside ()
	{
		XarvindoDefeatedScript x = StageScene.Add<XarvindoDefeatedScript> ("Defeated");
		x.CameraToDisable = StageScene.Add<UnityEngine.Camera> ("BackgroundCamera");
		// The background camera sits at x = 40; after the stop message the parent has moved to
		// that same x and the camera is disabled.
		x.CameraToDisable.transform.position = new Vector3 (40f, 0f, 0f);
		x.ThisObjParent = StageScene.Obj ("Parent").transform;
		Waterfall2 fall = StageScene.Add<Waterfall2> ("Waterfall");
		fall.gameObject.AddComponent<MeshRenderer> ();
		// Scrolling at 2 per second on y, the offset is near 2 after 1 second and stays there for
		// a further second after StopWaterfalls.
		fall.ScrollSpeed = new Vector2 (0f, 2f);
		x.TextureScrollers = new Waterfall2[] { fall };
		x.BackgroundObjects = new GameObject[] { StageScene.Obj ("Hills") };
		x.XarvindoRoyOutside = Off ("RoyOutside");
		x.KlaiiMountains = Off ("Mountains");
		x.BossBattleHolder = StageScene.Obj ("Battle");
		x.ThisObjAnim = StageScene.Obj ("Anim");
		Engine.Run (1f);
		Material water = fall.GetComponent<Renderer> ().material;
		Assert.InRange (water.mainTextureOffset.y, 1.9f, 2.1f);
		x.SendMessage ("StopWaterfalls");
		Engine.Run (1f);
		Assert.InRange (water.mainTextureOffset.y, 1.9f, 2.1f);
		Assert.False (x.CameraToDisable.enabled);
		Assert.Equal (40f, x.ThisObjParent.position.x);
		// The remaining messages act immediately, with no frame between the send and the assert.
		x.SendMessage ("ClearBackground");
		Assert.False (x.BackgroundObjects[0].activeSelf);
		x.SendMessage ("LetsGoOutside");
		Assert.True (x.XarvindoRoyOutside.activeSelf && x.KlaiiMountains.activeSelf && !x.BossBattleHolder.activeSelf && !x.ThisObjAnim.activeSelf);
	}

	[Fact]
	public void WorldSwapsAndSceneSwitchesKeepOneActive ()
	{
		MimiWaicluseWorldSwap swap = StageScene.Add<MimiWaicluseWorldSwap> ("Swap");
		swap.WorldsToSwap = new GameObject[] { StageScene.Obj ("W0"), Off ("W1"), Off ("W2") };
		// With SkipFirstWorld set, index 0 drops out of the cycle: starting from 0, two swaps
		// reach 2 and a third wraps to 1; with the flag cleared, the next two swaps go from 1 to 2
		// and then to 0.
		swap.SkipFirstWorld = true;
		SwitchScenes scenes = StageScene.Add<SwitchScenes> ("Switch");
		// Although S0 starts off and S1 and S2 on, SwitchScenes must leave only S0 active after
		// its first frame, and SwitchScene then moves to S1.
		scenes.Scenes = new GameObject[] { Off ("S0"), StageScene.Obj ("S1"), StageScene.Obj ("S2") };
		Engine.Frame (1f / 60f);
		Assert.True (scenes.Scenes[0].activeSelf && !scenes.Scenes[1].activeSelf && !scenes.Scenes[2].activeSelf);
		scenes.SendMessage ("SwitchScene");
		Assert.True (!scenes.Scenes[0].activeSelf && scenes.Scenes[1].activeSelf);
		swap.SendMessage ("SwapWorld");
		swap.SendMessage ("SwapWorld");
		Assert.True (swap.WorldsToSwap[2].activeSelf && !swap.WorldsToSwap[0].activeSelf && !swap.WorldsToSwap[1].activeSelf);
		swap.SendMessage ("SwapWorld");
		Assert.Equal (1, swap.CurrentWorld);
		Assert.True (swap.WorldsToSwap[1].activeSelf && !swap.WorldsToSwap[2].activeSelf);
		swap.SkipFirstWorld = false;
		swap.SendMessage ("SwapWorld");
		swap.SendMessage ("SwapWorld");
		Assert.True (swap.WorldsToSwap[0].activeSelf && !swap.WorldsToSwap[2].activeSelf);
	}

	[Fact]
	public void OneThingCutscenes ()
	{
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		MontocleseXarvindoPhaserIn phaser = StageScene.Add<MontocleseXarvindoPhaserIn> ("Phaser");
		phaser.ObjectToEnable = Off ("Bosses");
		phaser.ObjectToDisable = StageScene.Obj ("Phase");
		FinalSceneBScript finalB = StageScene.Add<FinalSceneBScript> ("FinalB");
		finalB.SceneA = StageScene.Obj ("SceneA");
		finalB.SyriVel = Off ("SyriVel");
		finalB.thisRenderer = finalB.gameObject.AddComponent<MeshRenderer> ();
		finalB.FadeToContrasted = new Texture2D { name = "Contrasted" };
		finalB.thisAnim = finalB.gameObject.AddComponent<Animator> ();
		FinalStageCutscenesDisableHUD hud = StageScene.Add<FinalStageCutscenesDisableHUD> ("HUDOff");
		hud.ObjectsInHUD = new GameObject[] { StageScene.Obj ("HUD") };
		hud.WaitForThisObjectToDisable = Off ("CutsceneStart");
		hud.WaitForThisObjectToEnable = Off ("CutsceneEnd");
		hud.GameMasterScr = master;
		WaicluseMimiEnterLibraryCutscene library = StageScene.Add<WaicluseMimiEnterLibraryCutscene> ("Library");
		library.Library = Off ("LibraryObj");
		library.Atherus = StageScene.Obj ("Atherus");
		library.ClockAudio = StageScene.Add<AudioSource> ("Clock");
		library.LibraryWindAudio = StageScene.Add<AudioSource> ("Wind");
		WaicluseKilledScript killed = StageScene.Add<WaicluseKilledScript> ("Killed");
		killed.transform.position = new Vector3 (13f, 0f, 0f);
		killed.Cutscene = Off ("KilledCutscene");
		ThanatosAppearScript appear = StageScene.Add<ThanatosAppearScript> ("Appear");
		appear.transform.position = new Vector3 (14f, 0f, 0f);
		appear.ThanatosAppearCutscene = Off ("AppearCutscene");
		Engine.Frame (1f / 60f);
		// On the first frame the library shows, Atherus hides and final scene B has hidden SceneA.
		Assert.True (library.Library.activeSelf && !library.Atherus.activeSelf && !finalB.SceneA.activeSelf);
		phaser.EnableBoss ();
		phaser.DisableSelf ();
		Assert.True (phaser.ObjectToEnable.activeSelf && !phaser.ObjectToDisable.activeSelf);
		library.LibraryAudioCutOut ();
		// Cutting out leaves both volumes at 0; since an AudioSource volume tops out at 1, a sum
		// of 2 after bringing them back means each is at full volume.
		Assert.Equal (0f, library.ClockAudio.volume + library.LibraryWindAudio.volume);
		library.LibraryAudioBringBack ();
		Assert.Equal (2f, library.ClockAudio.volume + library.LibraryWindAudio.volume);
		library.AtherusCut ();
		Assert.True (!library.Library.activeSelf && library.Atherus.activeSelf);
		// The killed trigger at 13 fires within 0.3, destroying itself and enabling its cutscene,
		// while the appear trigger at 14 only fires by 0.5.
		Engine.Run (0.3f);
		Assert.True (killed == null && killed.Cutscene.activeSelf && appear != null);
		Engine.Run (0.2f);
		Assert.True (appear == null && appear.ThanatosAppearCutscene.activeSelf);
		// Enabling the object named by WaitForThisObjectToDisable hides the HUD objects and
		// destroys the script within one frame.
		hud.WaitForThisObjectToDisable.SetActive (true);
		Engine.Frame (1f / 60f);
		Assert.True (hud == null && !hud.ObjectsInHUD[0].activeSelf);
		// SyriVel must stay off through 8.3 more and be on by 8.6, with the Contrasted texture on
		// the renderer and the animator frozen.
		Engine.Run (8.3f);
		Assert.False (finalB.SyriVel.activeSelf);
		Engine.Run (0.3f);
		Assert.True (finalB.SyriVel.activeSelf);
		Assert.Equal ("Contrasted", finalB.thisRenderer.material.mainTexture.name);
		Assert.Equal (0f, finalB.thisAnim.speed);
	}

	[Fact]
	public void MusicAndSoundCues ()
	{
		Transform camera = StageScene.Camera ();
		AudioSource music = StageScene.Add<AudioSource> ("Music", null, "Music");
		music.clip = new AudioClip { name = "Stage" };
		music.Play ();
		MusicCueChange cue = StageScene.Add<MusicCueChange> ("Cue");
		// The cue trigger at 13 swaps in the Cue clip and keeps it playing by about 0.27; the
		// StopMusic trigger at 16 has stopped the music by about 0.87.
		cue.transform.position = new Vector3 (13f, 0f, 0f);
		cue.AudioToPlay = new AudioClip { name = "Cue" };
		MusicCueChange silence = StageScene.Add<MusicCueChange> ("Silence");
		silence.transform.position = new Vector3 (16f, 0f, 0f);
		silence.StopMusic = true;
		AudioSource other = StageScene.Add<AudioSource> ("Other");
		StageScene.Add<MuteAudioSources> ("Mute").AudioSources = new AudioSource[] { other };
		WaicluseSwordGrabMutesOtherAudio sword = StageScene.Add<WaicluseSwordGrabMutesOtherAudio> ("Sword");
		sword.ClipsToMute = new AudioSource[] { music };
		RandomSounds clicks = StageScene.Add<RandomSounds> ("Clicks");
		clicks.ClickAudioSource = StageScene.Add<AudioSource> ("Click");
		clicks.ClickAudioSource.volume = 0f;
		Engine.Frame (1f / 60f);
		// After the first frame MuteAudioSources has muted its listed source and RandomSounds has
		// raised the click volume from 0 into 0.45–0.5.
		Assert.True (other.mute);
		Assert.InRange (clicks.ClickAudioSource.volume, 0.45f, 0.5f);
		Engine.Run (0.25f);
		Assert.Equal ("Cue", music.clip.name);
		Assert.True (music.isPlaying);
		Engine.Run (0.6f);
		Assert.False (music.isPlaying);
		Assert.Equal (0f, clicks.ClickAudioSource.volume);
		StartMusicCueDuringCutscene cutsceneCue = StageScene.Add<StartMusicCueDuringCutscene> ("CutsceneCue");
		cutsceneCue.MusicSource = music;
		cutsceneCue.MusicToPlay = new AudioClip { name = "Cutscene" };
		// PlayCue and MuteOtherAudio act at once: the music restarts on the Cutscene clip and is
		// then muted.
		cutsceneCue.SendMessage ("PlayCue");
		Assert.True (music.isPlaying && music.clip.name == "Cutscene");
		sword.SendMessage ("MuteOtherAudio");
		Assert.True (music.mute);
		// The click volume is back at 0 by about 0.87, yet within the next 3 seconds it must peak
		// in 0.45–0.5 again.
		float loudest = 0f;
		for (int i = 0; i < 180; i++)
		{
			Engine.Frame (1f / 60f);
			loudest = Mathf.Max (loudest, clicks.ClickAudioSource.volume);
		}
		Assert.InRange (loudest, 0.45f, 0.5f);

		WarningSignAnimation warning = StageScene.Add<WarningSignAnimation> ("Warning");
		warning.WarningSign = StageScene.Add<Image> ("Sign");
		warning.SpeedOfCrawl = 1000f;
		warning.BossMusic = new AudioClip { name = "Boss" };
		music.volume = 1f;
		// The warning lowers the music volume from 1 to about 0.5 within 0.5 without changing the
		// clip; by 5.1 it has deactivated and the Boss clip plays at volume 0.25.
		Engine.Run (0.5f);
		Assert.InRange (music.volume, 0.45f, 0.55f);
		Assert.Equal ("Cutscene", music.clip.name);
		Engine.Run (4.6f);
		Assert.False (warning.gameObject.activeSelf);
		Assert.Equal ("Boss", music.clip.name);
		Assert.Equal (0.25f, music.volume);
		Assert.True (music.isPlaying);
	}
}

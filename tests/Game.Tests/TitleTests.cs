/*
 * Drives the boot, loading-screen and title-screen scripts with simulated input and time, then
 * checks which scenes load and what is written to PlayerPrefs. Scenes registers fake scenes whose
 * loaders only create a marker object, and SceneManager.Loaded records the loads in order. Menu
 * wires an ActualTitleScript with every text line, panel, audio source and score array it reads,
 * so the Tap and Stick helpers from Frame can walk its menus. Tests needing a fresh start call
 * Engine.Reset partway through and rebuild what they need.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Frame
{
	static void Scenes (params string[] names)
	{
		// Each loader creates an object named after the scene plus Object, which tests look up to
		// tell whether that scene loaded.
		foreach (string name in names) SceneManager.Register (name, () => StageScene.Obj (name + "Object"));
	}

	[Fact]
	public void BootSetsStageZeroAndLoadsTheTitle ()
	{
		Scenes ("TitleScreen");
		// A leftover Stage of 3 shows that InitializeGame resets it to 0 before the title loads.
		PlayerPrefs.SetInt ("Stage", 3);
		LoadingScreen screen = StageScene.LoadingScreen (true);
		StageScene.Add<InitializeGame> ("InitializeGame").LoadScript = screen;
		Engine.Run (2f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Stage"));
		Assert.NotNull (GameObject.Find ("TitleScreenObject"));
		// InitializeGame is expected to remove its own object once the screen has taken over the
		// load.
		Assert.Null (GameObject.Find ("InitializeGame"));
		// Phase 4 follows the load, and one more second lets the screen fade out and destroy
		// itself.
		Assert.Equal (4, screen.LoadPhase);
		Engine.Run (1f);
		Assert.True (screen == null);
	}

	[Fact]
	public void LoadingScreenFadesInLoadsItsSceneSurvivesAndFadesOut ()
	{
		Scenes ("X", "Y");
		PlayerPrefs.SetInt ("Stage", 4);
		DialogueLog log = StageScene.Add<DialogueLog> ("DialogueLog");
		// One frame lets the log start up before a line is added to it.
		Engine.Frame (1f / 60f);
		log.AddLine ("Hello");
		LoadingScreen screen = StageScene.LoadingScreen ();
		screen.DialogueLogScript = log;
		GameObject hidden = StageScene.Obj ("Hidden");
		screen.ObjectsToDisable = new GameObject[] { hidden };
		screen.gameObject.SetActive (true);
		screen.LoadScene ("X");
		// This second call comes while the first load is under way and is expected to be ignored,
		// so only X ever loads.
		screen.LoadScene ("Y");
		Assert.False (hidden.activeSelf);
		Engine.Frame (1f / 60f);
		// On the first frame after the load starts, the log text is saved with a trailing blank
		// line.
		Assert.Equal ("Hello\n\n", PlayerPrefs.GetString ("SavedDialogueLog"));
		// About 1.4 s of fade-in pass before any scene loads; by then the fader is opaque and the
		// second loading text has replaced the first.
		Engine.Run (1.3f);
		Assert.Empty (SceneManager.Loaded);
		Engine.Run (0.1f);
		Assert.Equal (1f, screen.Fader.material.color.a);
		Assert.True (screen.LoadingText2.activeSelf && !screen.LoadingText.activeSelf);
		Engine.Run (0.1f);
		Assert.Equal (new[] { "X" }, SceneManager.Loaded);
		// The screen outlives the scene change, while the dialogue log goes with the old scene.
		Assert.True (screen != null && log == null);
		Engine.Run (0.3f);
		Assert.True (screen != null);
		Assert.False (screen.LoadingText2.activeSelf);
		// The screen destroys itself between 0.3 and 0.6 s after the load.
		Engine.Run (0.3f);
		Assert.True (screen == null);
	}

	[Fact]
	public void TitleSplashFirstAndLaterBootsAndCredits ()
	{
		Scenes ("TheReturn");
		PressAnyButtonToStart press = StageScene.Add<PressAnyButtonToStart> ("Press");
		press.Fader = StageScene.Add<MeshRenderer> ("Fader");
		press.TitleMenuObj = new GameObject[] { StageScene.Obj ("Menu") };
		press.TitleScreenObj = StageScene.Obj ("TitleScreenObj");
		press.ClickNoise = StageScene.Add<AudioSource> ("Click");
		GameBySyriVel credits = StageScene.Add<GameBySyriVel> ("GameBySyriVel");
		credits.Credits = StageScene.Obj ("Credits", null, "Untagged", false);
		credits.ObjectsToDisable = new GameObject[] { StageScene.Obj ("Logo") };
		EnableSplashScreenAutomatically splash = StageScene.Add<EnableSplashScreenAutomatically> ("AutoSplash");
		splash.SplashScreen = StageScene.Obj ("Splash", null, "Untagged", false);
		// The first frame of a first boot records InitialBoot = 1 and shows the splash.
		Engine.Frame (1f / 60f);
		Assert.False (press.TitleMenuObj[0].activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("InitialBoot"));
		Assert.True (splash.SplashScreen.activeSelf);
		// The first press moves to phase 1 with a clear fader; the second opens the menu and hides
		// the title object.
		Tap ("Jump");
		Assert.Equal (1, press.TitlePhase);
		Assert.Equal (0f, press.Fader.material.color.a);
		Tap ("Jump");
		Assert.True (press.TitleMenuObj[0].activeSelf && !press.TitleScreenObj.activeSelf);
		// The credits appear between 4.8 and 5 s after the menu opens, hiding the logo.
		Engine.Run (4.8f);
		Assert.False (credits.Credits.activeSelf);
		Engine.Run (0.2f);
		Assert.True (credits.Credits.activeSelf && !credits.ObjectsToDisable[0].activeSelf);

		press.gameObject.AddComponent<TitleScreen> ();
		Tap ("Fire");
		Assert.Equal (new[] { "TheReturn" }, SceneManager.Loaded);

		// After the reset, InitialBoot = 1 marks a later boot, which goes straight to the menu on
		// the first frame.
		Engine.Reset ();
		PlayerPrefs.SetInt ("InitialBoot", 1);
		press = StageScene.Add<PressAnyButtonToStart> ("Press");
		press.Fader = StageScene.Add<MeshRenderer> ("Fader");
		press.TitleMenuObj = new GameObject[] { StageScene.Obj ("Menu", null, "Untagged", false) };
		press.TitleScreenObj = StageScene.Obj ("TitleScreenObj");
		Engine.Frame (1f / 60f);
		Assert.True (press.TitleMenuObj[0].activeSelf && !press.TitleScreenObj.activeSelf);
	}

	/// <summary>
	/// Line i sits at y = -i; the music room test reads this height back from NowPlayingText.
	/// </summary>
	static Text[] Lines (string name, int count)
	{
		Text[] lines = new Text[count];
		for (int i = 0; i < count; i++)
		{
			lines[i] = StageScene.Add<Text> (name + i);
			lines[i].transform.localPosition = new Vector3 (0f, -i, 0f);
		}
		return lines;
	}

	/// <summary>
	/// Starts at the main menu; the line counts fix each menu's size, such as 6 main menu entries
	/// and 17 chapters.
	/// </summary>
	static ActualTitleScript Menu ()
	{
		ActualTitleScript t = StageScene.Add<ActualTitleScript> ("Menu");
		t.CurrentMenu = ActualTitleScript.Menu.MainMenu;
		t.MainMenuTextLines = Lines ("Main", 6);
		t.ArcadeModeDifficultyTextLines = Lines ("Arcade", 2);
		t.StoryModeDifficultyTextLines = Lines ("Story", 2);
		t.StoryModeChapterSelectTextLines = Lines ("Chapter", 17);
		t.MusicRoomTextLines = Lines ("Music", 3);
		t.OptionsTextLines = Lines ("Options", 5);
		t.OptionsMenuTexts = Lines ("OptionValue", 5);
		t.MainMenuObj = StageScene.Obj ("MainMenuObj");
		t.ArcadeModeDifficultyObj = StageScene.Obj ("ArcadeObj");
		t.StoryModeDifficultyObj = StageScene.Obj ("StoryObj");
		t.StoryModeChapterSelectObj = StageScene.Obj ("ChapterObj");
		t.MusicRoomObj = StageScene.Obj ("MusicObj");
		t.OptionsObj = StageScene.Obj ("OptionsObj");
		t.TrainingRoomObj = StageScene.Obj ("TrainingObj");
		t.MainMenuDescriptions = new GameObject[6];
		for (int i = 0; i < 6; i++) t.MainMenuDescriptions[i] = StageScene.Obj ("Description" + i);
		t.CameraTrans = StageScene.Obj ("TitleCamera").transform;
		t.HighlightTrans = StageScene.Obj ("Highlight").transform;
		t.MenuClickSource = StageScene.Add<AudioSource> ("MenuClick");
		t.MenuClick2Source = StageScene.Add<AudioSource> ("MenuClick2");
		t.MenuConfirmSource = StageScene.Add<AudioSource> ("MenuConfirm");
		t.TitleCam = StageScene.Add<UnityEngine.Camera> ("TitleCam");
		t.LoadScreen = StageScene.LoadingScreen ().gameObject;
		t.ChapterDisplay = StageScene.Add<Text> ("ChapterDisplay");
		t.MusicRoomList = new AudioClip[] { new AudioClip { name = "Track0" }, new AudioClip { name = "Track1" }, new AudioClip { name = "Track2" } };
		t.MusicRoomAudioSource = StageScene.Add<AudioSource> ("MusicRoom");
		t.NowPlayingText = StageScene.Add<Text> ("NowPlaying");
		t.TitleScreenMusic = StageScene.Obj ("TitleMusic");
		t.TitleScreenMusicSource = t.TitleScreenMusic.AddComponent<AudioSource> ();
		t.TutorialText = StageScene.Obj ("Tutorial", null, "Untagged", false);
		t.ArcadeNormalHighScores = new float[10];
		t.ArcadeRelaxedHighScores = new float[10];
		t.ArcadeNormalHighScoresNames = new string[10];
		t.ArcadeRelaxedHighScoresNames = new string[10];
		t.ArcadeNormalHighScoresDisplay = StageScene.Add<Text> ("NormalScores");
		t.ArcadeRelaxedHighScoresDisplay = StageScene.Add<Text> ("RelaxedScores");
		t.ArcadeNormalHighScoresNamesDisplay = StageScene.Add<Text> ("NormalNames");
		t.ArcadeRelaxedHighScoresNamesDisplay = StageScene.Add<Text> ("RelaxedNames");
		t.RelaxedScoresDisplay = StageScene.Obj ("RelaxedScoresObj");
		t.NormalScoresDisplay = StageScene.Obj ("NormalScoresObj");
		t.StoryModeHighScoreDisplay = StageScene.Add<Text> ("StoryHighScore");
		t.StoryModeHighScores = new int[8];
		t.ChapterIcons = new Sprite[17];
		t.ChapterIconDisplay = StageScene.Add<Image> ("ChapterIcon");
		return t;
	}

	[Fact]
	public void TitleMenuNavigatesWrapsGoesBackAndQuits ()
	{
		// Seeds ten relaxed arcade scores, 900 down to 891, named R0 to R9.
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetInt ("ArcadeRelaxedHighScores" + i, 900 - i);
			PlayerPrefs.SetString ("ArcadeRelaxedHighScoresNames" + i, "R" + i);
		}
		ActualTitleScript t = Menu ();
		Engine.Frame (1f / 60f);
		// Fire on the first main menu entry opens story difficulty.
		Tap ("Fire");
		Assert.Equal (ActualTitleScript.Menu.StoryModeDifficulty, t.CurrentMenu);
		Assert.True (t.StoryModeDifficultyObj.activeSelf && !t.MainMenuObj.activeSelf);
		// On the two-entry list two pushes down end at option 0 and one push up wraps to 1.
		Stick ("Vertical", -1f);
		Stick ("Vertical", -1f);
		Assert.Equal (0, t.CurrentOption);
		Stick ("Vertical", 1f);
		Assert.Equal (1, t.CurrentOption);
		// Back on the main menu one push up lands on the last entry, option 5, and shows only its
		// description.
		Tap ("Grab");
		Assert.Equal (ActualTitleScript.Menu.MainMenu, t.CurrentMenu);
		Stick ("Vertical", 1f);
		Assert.Equal (5, t.CurrentOption);
		Assert.True (t.MainMenuDescriptions[5].activeSelf && !t.MainMenuDescriptions[0].activeSelf);
		Tap ("Fire");
		Assert.True (Application.quitRequested);
		// Option 5 quits; three pushes up from there reach option 2, the training room.
		Stick ("Vertical", 1f);
		Stick ("Vertical", 1f);
		Stick ("Vertical", 1f);
		Tap ("Fire");
		Assert.Equal (ActualTitleScript.Menu.TrainingRoom, t.CurrentMenu);
		Assert.True (t.TutorialText.activeSelf);
		// Start leaves the training room and hides the tutorial, and one push down then selects
		// arcade.
		Tap ("Start");
		Assert.Equal (ActualTitleScript.Menu.MainMenu, t.CurrentMenu);
		Assert.False (t.TutorialText.activeSelf);
		Stick ("Vertical", -1f);
		Tap ("Fire");
		Assert.Equal (ActualTitleScript.Menu.ArcadeModeDifficulty, t.CurrentMenu);
		// Relaxed scores show one per line, highest first, as seeded.
		Assert.StartsWith ("900\n899\n", t.ArcadeRelaxedHighScoresDisplay.text);
		Assert.EndsWith ("R8\nR9", t.ArcadeRelaxedHighScoresNamesDisplay.text);
	}

	[Fact]
	public void OptionsStepWrapSaveAndApplyAtTheNextStart ()
	{
		ActualTitleScript t = Menu ();
		AdjustMusicVolumeBySettings firstMusic = StageScene.Add<AdjustMusicVolumeBySettings> ("FirstMusic");
		firstMusic.thisAudioSource = firstMusic.gameObject.AddComponent<AudioSource> ();
		firstMusic.thisAudioSource.volume = 0.8f;
		// With nothing saved, the first frame keeps the listener volume at 1 and the music source
		// at its own 0.8.
		Engine.Frame (1f / 60f);
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (0.8f, firstMusic.thisAudioSource.volume, 4);
		t.CurrentMenu = ActualTitleScript.Menu.Options;
		// 95 plus one step gives 100, so steps are 5, and a step past 100 wraps to 0.
		t.OptMusicVolume = 95;
		Stick ("Horizontal", 1f);
		Assert.Equal ("100", t.OptionsMenuTexts[0].text);
		Assert.Equal (1f, t.TitleScreenMusicSource.volume);
		Stick ("Horizontal", 1f);
		Assert.Equal (0, t.OptMusicVolume);
		Stick ("Vertical", -1f);
		Stick ("Horizontal", -1f);
		Assert.Equal (95, t.OptSFXVolume);
		// The third option, the HUD, shows Off after one step right and is saved as 1.
		Stick ("Vertical", -1f);
		Stick ("Horizontal", 1f);
		Assert.Equal ("Off", t.OptionsMenuTexts[2].text);
		// One step right sets anti-aliasing to 2; two steps left show 8x, saved under AA as 3.
		Stick ("Vertical", -1f);
		Stick ("Horizontal", 1f);
		Assert.Equal (2, QualitySettings.antiAliasing);
		Stick ("Horizontal", -1f);
		Stick ("Horizontal", -1f);
		Assert.Equal ("8x", t.OptionsMenuTexts[3].text);
		// Successive left steps show 60 FPS then 30 FPS, and a right step sets OptVsync to 1.
		Stick ("Vertical", -1f);
		Stick ("Horizontal", -1f);
		Assert.Equal ("60 FPS", t.OptionsMenuTexts[4].text);
		Stick ("Horizontal", -1f);
		Assert.Equal ("30 FPS", t.OptionsMenuTexts[4].text);
		Stick ("Horizontal", 1f);
		Assert.Equal (1, t.OptVsync);
		Tap ("Grab");
		Assert.Equal (ActualTitleScript.Menu.MainMenu, t.CurrentMenu);
		Assert.Equal (95, PlayerPrefs.GetInt ("SFXVolume"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HUD"));
		Assert.Equal (3, PlayerPrefs.GetInt ("AA"));

		// On the next start saved values apply: SFX 40 gives listener volume 0.4, AA 3 gives 8x,
		// and music 50 halves the 0.8 source to 0.4.
		PlayerPrefs.SetInt ("MusicVolume", 50);
		PlayerPrefs.SetInt ("SFXVolume", 40);
		QualitySettings.vSyncCount = 0;
		Menu ();
		AdjustMusicVolumeBySettings music = StageScene.Add<AdjustMusicVolumeBySettings> ("StageMusic");
		music.thisAudioSource = music.gameObject.AddComponent<AudioSource> ();
		music.thisAudioSource.volume = 0.8f;
		Engine.Frame (1f / 60f);
		Assert.Equal (0.4f, AudioListener.volume);
		Assert.Equal (8, QualitySettings.antiAliasing);
		Assert.Equal (1, QualitySettings.vSyncCount);
		Assert.Equal (0.4f, music.thisAudioSource.volume, 4);
		// The music source ignores the listener volume so only the music setting scales it; a menu
		// change to 25 gives 0.8 × 0.25 = 0.2.
		Assert.True (music.thisAudioSource.ignoreListenerVolume);
		music.SendMessage ("UpdateWithNewVolumeInMenu", 25);
		Assert.Equal (0.2f, music.thisAudioSource.volume, 4);
	}

	[Fact]
	public void MusicRoomPlaysTheChosenTrackAfterHalfASecond ()
	{
		ActualTitleScript t = Menu ();
		t.CurrentMenu = ActualTitleScript.Menu.MusicRoom;
		Engine.Frame (1f / 60f);
		Engine.Run (0.6f);
		// Two pushes down pick the third track; the title music stops at once but playback waits
		// 0.5 s.
		Stick ("Vertical", -1f);
		Stick ("Vertical", -1f);
		Tap ("Fire");
		Assert.False (t.MusicRoomAudioSource.isPlaying);
		Assert.True (t.NowPlayingText.enabled);
		Assert.False (t.TitleScreenMusic.activeSelf);
		Engine.Run (0.5f);
		Assert.True (t.MusicRoomAudioSource.isPlaying);
		Assert.Equal ("Track2", t.MusicRoomAudioSource.clip.name);
		// The now-playing text moves to the chosen line, y = -2 for the third.
		Assert.Equal (-2f, t.NowPlayingText.transform.position.y);
		// Leaving stops playback, sets the volume to 0 and brings the title music back.
		Tap ("Grab");
		Assert.False (t.MusicRoomAudioSource.isPlaying || t.NowPlayingText.enabled);
		Assert.Equal (0f, t.MusicRoomAudioSource.volume);
		Assert.Equal (ActualTitleScript.Menu.MainMenu, t.CurrentMenu);
		Assert.True (t.TitleScreenMusic.activeSelf);
	}

	/// <summary>
	/// Enters story mode, picks the second difficulty, moves down chapter times through the chapter
	/// list, starts it and waits 3 s.
	/// </summary>
	static void StartChapter (int chapter)
	{
		ActualTitleScript t = Menu ();
		t.CurrentMenu = ActualTitleScript.Menu.StoryModeDifficulty;
		Engine.Frame (1f / 60f);
		Stick ("Vertical", -1f);
		Tap ("Fire");
		for (int i = 0; i < chapter; i++) Stick ("Vertical", -1f);
		Tap ("Fire");
		Engine.Run (3f);
	}

	[Fact]
	public void StartingAChapterWritesTheRunAndLoadsItsScene ()
	{
		Scenes ("TheReturn");
		// Stale dialogue log and arcade lives show what starting a run resets; 777 is the high
		// score for the chapter chosen below.
		PlayerPrefs.SetString ("SavedDialogueLog", "old");
		PlayerPrefs.SetInt ("ArcadeLives", 1);
		PlayerPrefs.SetInt ("StoryModeNormalHighScoresStage1", 777);
		ActualTitleScript t = Menu ();
		t.CurrentMenu = ActualTitleScript.Menu.StoryModeDifficulty;
		Engine.Frame (1f / 60f);
		Stick ("Vertical", -1f);
		Tap ("Fire");
		Stick ("Vertical", -1f);
		Stick ("Vertical", -1f);
		Stick ("Vertical", -1f);
		// Three steps down reach chapter 2A, whose score comes from the Stage1 key.
		Assert.Equal ("Chapter 2A", t.ChapterDisplay.text);
		Assert.Equal ("High Score: 777", t.StoryModeHighScoreDisplay.text);
		Tap ("Fire");
		Engine.Run (0.5f);
		// Nothing is written for 0.5 s after confirming; by 0.8 s the menu is gone and the run is
		// saved.
		Assert.Null (PlayerPrefs.HasKey ("Stage") ? "written too early" : null);
		Engine.Run (0.3f);
		Assert.True (t == null);
		// Chapter 2A maps to Stage 1 in story mode (GameMode 0) at difficulty 1, with score 0, 5
		// lives and an empty log.
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (0, PlayerPrefs.GetInt ("GameMode"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DifficultyLevel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ArcadeScore"));
		Assert.Equal (5, PlayerPrefs.GetInt ("ArcadeLives"));
		Assert.Equal ("", PlayerPrefs.GetString ("SavedDialogueLog"));
		Engine.Run (2f);
		Assert.Equal (new[] { "TheReturn" }, SceneManager.Loaded);
	}

	[Fact]
	public void ChaptersArcadeAndTheIntroPickTheirScenes ()
	{
		Scenes ("InterludeFriends");
		// Chapter step 4 maps to Stage 2 and InterludeFriends; step 10 to Stage 5 and
		// MimiWaicluseTogether.
		StartChapter (4);
		Assert.Equal (2, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (new[] { "InterludeFriends" }, SceneManager.Loaded);

		Engine.Reset ();
		Scenes ("MimiWaicluseTogether");
		StartChapter (10);
		Assert.Equal (5, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (new[] { "MimiWaicluseTogether" }, SceneManager.Loaded);

		Engine.Reset ();
		Scenes ("IntroSequence", "TheReturn");
		ActualTitleScript t = Menu ();
		Engine.Frame (1f / 60f);
		Stick ("Vertical", -1f);
		Tap ("Fire");
		// Arcade's second difficulty shows the normal score table and starts GameMode 1 through
		// IntroSequence.
		Stick ("Vertical", -1f);
		Assert.True (t.NormalScoresDisplay.activeSelf && !t.RelaxedScoresDisplay.activeSelf);
		Tap ("Fire");
		Engine.Run (3f);
		Assert.Equal (1, PlayerPrefs.GetInt ("GameMode"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DifficultyLevel"));
		Assert.Equal (new[] { "IntroSequence" }, SceneManager.Loaded);

		LoadMainGameFromIntro intro = StageScene.Add<LoadMainGameFromIntro> ("Intro");
		intro.gameAudio = intro.gameObject.AddComponent<AudioSource> ();
		intro.LoadScreen = StageScene.LoadingScreen ().gameObject;
		Engine.Frame (1f / 60f);
		// LoadMainGame mutes the intro audio at once, and TheReturn loads within 2 s.
		intro.SendMessage ("LoadMainGame");
		Assert.False (intro.gameAudio.enabled);
		Engine.Run (2f);
		Assert.Equal (new[] { "IntroSequence", "TheReturn" }, SceneManager.Loaded);
	}

	[Fact]
	public void IdleDemoReturnsToTheTitleAndTheDemoEnds ()
	{
		Scenes ("TitleScreen");
		AutoResetDemoScript demo = StageScene.Add<AutoResetDemoScript> ("AutoReset");
		demo.FaderOut = StageScene.Obj ("FaderOut");
		demo.LoadScr = StageScene.LoadingScreen ();
		// After 25 s without input the fader shows; a Grab tap hides it, and 30.1 s more of idling
		// brings up the loading screen that returns to the title.
		Engine.Run (24.8f);
		Assert.False (demo.FaderOut.activeSelf);
		Engine.Run (0.2f);
		Assert.True (demo.FaderOut.activeSelf);
		Tap ("Grab");
		Engine.Frame (1f / 60f);
		Assert.False (demo.FaderOut.activeSelf);
		Engine.Run (30.1f);
		Assert.True (demo.LoadScr.gameObject.activeSelf);
		Engine.Run (2f);
		Assert.Equal (new[] { "TitleScreen" }, SceneManager.Loaded);

		Engine.Reset ();
		Scenes ("TitleScreen");
		Stage ();
		DemoEnd end = StageScene.Add<DemoEnd> ("DemoEnd");
		// These positions set when each script is expected to fire: the demo end at x = 15, the
		// game over at x = 40.
		end.transform.position = new Vector3 (15f, 0f, 0f);
		end.GameOverScreen = StageScene.Obj ("GameOverScreen", null, "Untagged", false);
		end.GameOverImage = StageScene.Add<Image> ("GameOverImage");
		end.ResultsScreen = StageScene.Obj ("ResultsScreen", null, "Untagged", false);
		end.ObjectsToDisable = new GameObject[] { player.gameObject };
		SplashScreenManager splash = StageScene.Add<SplashScreenManager> ("SplashScreen");
		splash.ChapterScreen = StageScene.Add<Image> ("Chapter");
		splash.ThanksForPlaying = StageScene.Add<Image> ("Thanks");
		splash.ThanksForPlaying.enabled = false;
		splash.thisPlayer = camera.GetComponent<CameraScriptPlay> ();
		splash.BackgroundPlayer = StageScene.Add<Animator> ("Background");
		GameOver over = StageScene.Add<GameOver> ("GameOver");
		over.thisManager = splash;
		over.transform.position = new Vector3 (40f, 0f, 0f);
		Engine.Run (5.6f);
		Assert.True (end.GameOverScreen.activeSelf);
		// At 5.6 s the game over image is fading in, alpha 0.3 to 0.5; 3.2 s later the demo end is
		// gone, the results show and the player is hidden.
		Assert.InRange (end.GameOverImage.color.a, 0.3f, 0.5f);
		Engine.Run (3.2f);
		Assert.True (end == null);
		Assert.True (end.ResultsScreen.activeSelf);
		Assert.False (player.gameObject.activeSelf);
		Engine.Run (1f);
		// The thanks image appears and GameOver removes itself, yet the title only loads 6.5 s
		// later.
		Assert.True (splash.ThanksForPlaying.enabled && over == null);
		Assert.Empty (SceneManager.Loaded);
		Engine.Run (6.5f);
		Assert.Equal (new[] { "TitleScreen" }, SceneManager.Loaded);
	}
}

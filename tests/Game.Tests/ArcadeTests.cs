using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test seeds PlayerPrefs, builds a small scene with the StageScene helpers, advances time
/// with Engine.Frame or Engine.Run and the input helpers of the Frame base class, then checks
/// PlayerPrefs, UI text, active flags and SceneManager.Loaded. The arcade cases are measured
/// against the ten-place table that NormalTable writes, and the results cases against the Results
/// fixture's fixed numbers. A scene a test expects to load is registered first, since loading an
/// unregistered name throws ArgumentException. Tests that cover two cases call Engine.Reset between
/// them and seed everything again.
/// </summary>
public class ArcadeTests : Frame
{
	/// <summary>
	/// Writes difficulty 1 and a Normal table of 100, 90, … 10 in slots 0 to 9 with names N0 to N9.
	/// So 95 falls between slots 0 and 1, and 10 only ties the tenth place.
	/// </summary>
	static void NormalTable ()
	{
		PlayerPrefs.SetInt ("DifficultyLevel", 1);
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetInt ("ArcadeNormalHighScores" + i, 100 - 10 * i);
			PlayerPrefs.SetString ("ArcadeNormalHighScoresNames" + i, "N" + i);
		}
	}

	/// <summary>
	/// Sets arcade mode (GameMode 1) with one life left, so the single HitEnemy after the first
	/// 1/60 s frame should end the game. TitleScreen is registered so that a load of it can
	/// succeed.
	/// </summary>
	static GameMaster ArcadeStage (int score)
	{
		SceneManager.Register ("TitleScreen", () => StageScene.Obj ("Title"));
		PlayerPrefs.SetInt ("GameMode", 1);
		PlayerPrefs.SetInt ("ArcadeLives", 1);
		PlayerPrefs.SetInt ("ArcadeScore", score);
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		master.TitleStageOverride = true;
		PlayerScript player = StageScene.Player (master, camera);
		Engine.Frame (1f / 60f);
		player.HitEnemy ();
		return master;
	}

	[Fact]
	public void ArcadeGameOverShowsTheFinalScoreThenOpensNameEntry ()
	{
		NormalTable ();
		GameMaster master = ArcadeStage (95);
		Assert.Equal (0, master.ArcadeLives);
		Engine.Run (2.1f);
		Assert.True (master.GameOverText.activeSelf);
		Assert.Equal ("FINAL SCORE: 95", master.FinalScoreText.text);
		// No object tagged Music is expected once the game-over sequence is under way.
		Assert.False (GameObject.FindGameObjectWithTag ("Music") != null);
		Assert.False (master.HighScoreEntryObj.activeSelf);
		// Name entry is expected only after a further 4 s, about 6.1 s in all, and no scene is
		// loaded while it is open.
		Engine.Run (4f);
		Assert.True (master.HighScoreEntryObj.activeSelf);
		Assert.Empty (SceneManager.Loaded);
	}

	/// <summary>
	/// A score of 10 equals the tenth place, and the test expects that to load the title rather
	/// than open name entry. The cue half checks the same line directly: 11 shows the entry object,
	/// while 10 sets the loading screen's LoadPhase to 1.
	/// </summary>
	[Fact]
	public void ArcadeGameOverBelowTheTenthPlaceLoadsTheTitleAndSoDoesTheCue ()
	{
		NormalTable ();
		ArcadeStage (10);
		Engine.Run (9f);
		Assert.Equal (new[] { "TitleScreen" }, SceneManager.Loaded);

		// Reset is followed by NormalTable again, because the second half needs the same table.
		Engine.Reset ();
		NormalTable ();
		PlayerPrefs.SetInt ("ArcadeScore", 11);
		EnableObjectOnCue cue = StageScene.Add<EnableObjectOnCue> ("Cue");
		cue.HighScoreEntryObj = StageScene.Obj ("HighScoreEntry", null, "Untagged", false);
		cue.LoadScr = StageScene.LoadingScreen ();
		cue.CallForHighScoreEntry (0);
		Assert.True (cue.HighScoreEntryObj.activeSelf);
		PlayerPrefs.SetInt ("ArcadeScore", 10);
		cue.CallForHighScoreEntry (0);
		Assert.Equal (1, cue.LoadScr.LoadPhase);
	}

	[Fact]
	public void NameEntrySavesTheTopTenWithTheNewScoreInItsPlace ()
	{
		NormalTable ();
		PlayerPrefs.SetInt ("ArcadeScore", 95);
		SceneManager.Register ("TitleScreen", () => StageScene.Obj ("Title"));
		HighScoreEntry entry = StageScene.Add<HighScoreEntry> ("HighScoreEntry");
		entry.ArcadeHighScores = new int[10];
		entry.ArcadeHighScoresNames = new string[10];
		// 66 keys are labelled 'A' + i % 26, so key 0 reads A and key 1 reads B.
		entry.KeyboardEntries = new Text[66];
		for (int i = 0; i < 66; i++)
		{
			entry.KeyboardEntries[i] = StageScene.Add<Text> ("Key" + i);
			entry.KeyboardEntries[i].text = ((char)('A' + i % 26)).ToString ();
		}
		entry.KeyboardSelector = StageScene.Obj ("Selector").AddComponent<RectTransform> ();
		entry.ArcadeHighScoresDisplay = StageScene.Add<Text> ("Scores");
		entry.ArcadeHighScoresNamesDisplay = StageScene.Add<Text> ("Names");
		entry.FinalScoreDisplay = StageScene.Add<Text> ("FinalScore");
		entry.NameEntryDisplay = StageScene.Add<Text> ("Name");
		entry.DifficultyDisplay = StageScene.Add<Text> ("Difficulty");
		entry.KeyboardScreen = StageScene.Obj ("Keyboard");
		entry.ResultsScreen = StageScene.Obj ("Results", null, "Untagged", false);
		entry.ObjectsToDisable = new GameObject[0];
		entry.MenuClickAudioSources = new AudioSource[] { StageScene.Add<AudioSource> ("C0"), StageScene.Add<AudioSource> ("C1"), StageScene.Add<AudioSource> ("C2") };
		entry.LoadScr = StageScene.LoadingScreen ();

		Engine.Frame (1f / 60f);
		// 95 is expected to rank at index 1, just below 100.
		Assert.Equal (1, entry.Ranking);
		Tap ("Fire");
		Stick ("Horizontal", 1f);
		Tap ("Fire");
		Tap ("Fire");
		Tap ("Grab");
		// The name is expected to read AB after these four taps.
		Assert.Equal ("Enter Your Name: AB", entry.NameEntryDisplay.text);
		Stick ("Horizontal", -1f);
		Stick ("Horizontal", -1f);
		// Two steps left from key 1 go to 0 and then wrap to the last key, 65.
		Assert.Equal (65, entry.CurrentKeyboardSelection);
		Tap ("Fire");
		// 95 takes slot 1, the old entries from 90 down shift one place, and 10 with N9 drops off
		// the end.
		int[] scores = { 100, 95, 90, 80, 70, 60, 50, 40, 30, 20 };
		string[] names = { "N0", "AB", "N1", "N2", "N3", "N4", "N5", "N6", "N7", "N8" };
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal (scores[i], PlayerPrefs.GetInt ("ArcadeNormalHighScores" + i));
			Assert.Equal (names[i], PlayerPrefs.GetString ("ArcadeNormalHighScoresNames" + i));
		}
		Assert.True (entry.ResultsScreen.activeSelf);
		// DifficultyLevel 1 is expected to label the table NORMAL.
		Assert.Equal ("NORMAL DIFFICULTY High Scores", entry.DifficultyDisplay.text);
		Assert.StartsWith ("N0\nAB\nN1", entry.ArcadeHighScoresNamesDisplay.text);
		Tap ("Fire");
		Engine.Run (3f);
		Assert.Equal (new[] { "TitleScreen" }, SceneManager.Loaded);
	}

	/// <summary>
	/// Wires a ResultsScript to the master's loading and pause screens. Its base numbers are 2
	/// lives lost, a score of 12000 and a best combo of 15, which the results tests trace from.
	/// </summary>
	static ResultsScript Results (GameMaster master)
	{
		ResultsScript r = StageScene.Add<ResultsScript> ("Results");
		r.thisGameMaster = master;
		r.LivesLostDisplay = StageScene.Add<Text> ("LivesLost");
		r.PercentageDisplay = StageScene.Add<Text> ("Percentage");
		r.StageScoreDisplay = StageScene.Add<Text> ("StageScore");
		r.HighestComboDisplay = StageScene.Add<Text> ("Combo");
		r.FinalScoreDisplay = StageScene.Add<Text> ("Final");
		r.LoadScreen = master.LoadScr.gameObject;
		r.NewHighScore = StageScene.Obj ("NewHighScore", null, "Untagged", false);
		r.PauseScr = master.PauseScr;
		r.SkipCutsceneMenu = StageScene.Obj ("SkipMenu", null, "Untagged", false);
		r.SkipCutsceneSelector = StageScene.Obj ("SkipSelector").AddComponent<RectTransform> ();
		master.LivesLost = 2;
		master.Score = 12000;
		master.HighestCombo = 15;
		return r;
	}

	[Fact]
	public void StoryResultsAddTheBonusesSaveTheHighScoreAndLoadTheCutscene ()
	{
		SceneManager.Register ("InterludeFriends", () => StageScene.Obj ("Friends"));
		PlayerPrefs.SetInt ("DifficultyLevel", 1);
		PlayerPrefs.SetInt ("StoryModeNormalHighScoresStage0", 14500);
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		ResultsScript results = Results (master);
		Engine.Frame (1f / 60f);
		Assert.Equal (14500, results.FinalScore);
		Assert.Equal (14500, PlayerPrefs.GetInt ("StoryModeNormalHighScoresStage0"));
		Assert.True (results.NewHighScore.activeSelf);
		Assert.Equal ("14500", results.FinalScoreDisplay.text);
		// The first Start and Fire leave Stage at 0. Only the second pair advances it to 1, and
		// the cutscene then loads within 3 s.
		Tap ("Start");
		Tap ("Fire");
		Assert.Equal (0, PlayerPrefs.GetInt ("Stage"));
		Tap ("Start");
		Tap ("Fire");
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
		Engine.Run (3f);
		Assert.Equal (new[] { "InterludeFriends" }, SceneManager.Loaded);
	}

	[Fact]
	public void ResultsRulesForLowerScoresLaterStagesAndArcade ()
	{
		// DifficultyLevel is never set here, so PlayerPrefs.GetInt returns 0, and the test pairs
		// that with the Relaxed key.
		SceneManager.Register ("MimiWaicluseTogether", () => StageScene.Obj ("Mimi"));
		PlayerPrefs.SetInt ("StoryModeRelaxedHighScoresStage0", 20000);
		Transform camera = StageScene.Camera ();
		GameMaster master = StageScene.GameMaster (camera);
		ResultsScript results = Results (master);
		master.LivesLost = 9;
		Engine.Frame (1f / 60f);
		// With 9 lives lost instead of 2, the expected final score is 13500, 1000 below the other
		// story case. That is under 20000, so the stored best stays and NewHighScore stays hidden.
		Assert.Equal (13500, results.FinalScore);
		Assert.Equal (20000, PlayerPrefs.GetInt ("StoryModeRelaxedHighScoresStage0"));
		Assert.False (results.NewHighScore.activeSelf);
		// Stage 4 is expected to lead to the MimiWaicluseTogether scene instead of the interlude.
		master.Stage = 4;
		Tap ("Fire");
		Engine.Run (3f);
		Assert.Equal (new[] { "MimiWaicluseTogether" }, SceneManager.Loaded);

		Engine.Reset ();
		SceneManager.Register ("TheReturn", () => StageScene.Obj ("Return"));
		PlayerPrefs.SetInt ("GameMode", 1);
		PlayerPrefs.SetInt ("ArcadeLives", 3);
		PlayerPrefs.SetInt ("ArcadeScore", 12000);
		master = StageScene.GameMaster (StageScene.Camera ());
		master.TitleStageOverride = true;
		results = Results (master);
		// In arcade mode the first frame is expected to write the final 14500 back to ArcadeScore
		// and leave the three lives unchanged.
		Engine.Frame (1f / 60f);
		Assert.Equal (3, PlayerPrefs.GetInt ("ArcadeLives"));
		Assert.Equal (14500, PlayerPrefs.GetInt ("ArcadeScore"));
		Tap ("Fire");
		Assert.True (results.SkipCutsceneMenu.activeSelf);
		// Fire opens the skip menu. One step down and Fire then sets Stage to 1 and loads
		// TheReturn.
		Stick ("Vertical", -1f);
		Tap ("Fire");
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
		Engine.Run (3f);
		Assert.Equal (new[] { "TheReturn" }, SceneManager.Loaded);
	}
}

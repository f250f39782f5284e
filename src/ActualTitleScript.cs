/*
 * Runs the title screen's menus as one Unity component. Each frame, Update reads the "Fire",
 * "Grab" and axis inputs, acts on the current Menu value and CurrentOption, then moves the camera
 * and highlight to the selected text line. Start loads the saved options and the arcade high score
 * tables from PlayerPrefs and applies the graphics settings. A menu change sets CurrentMenu,
 * resets CurrentOption and calls UpdateMenuDisplay, so only the matching panel stays active.
 * Choosing a story chapter or an arcade difficulty sets StartLoading; StartLoadingSequence then
 * flies the camera forward, writes the run settings to PlayerPrefs, passes a scene name to
 * LoadingScreen and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActualTitleScript : MonoBehaviour
{
	/// <summary>
	/// Title has no branch in Update or UpdateMenuDisplay, and MenuLineRegistry falls back to the
	/// main menu lines for it and for TrainingRoom.
	/// </summary>
	public enum Menu
	{
		Title = 0,
		MainMenu = 1,
		ArcadeModeDifficulty = 2,
		StoryModeDifficulty = 3,
		StoryModeChapterSelect = 4,
		MusicRoom = 5,
		Options = 6,
		TrainingRoom = 7,
	}
	/// <summary>
	/// Chooses which branch of Update runs each frame and which line array MenuLineRegistry
	/// returns.
	/// </summary>
	public Menu CurrentMenu;

	public Text[] MainMenuTextLines;
	public Text[] ArcadeModeDifficultyTextLines;
	public Text[] StoryModeDifficultyTextLines;
	public Text[] StoryModeChapterSelectTextLines;
	public Text[] MusicRoomTextLines;
	public Text[] OptionsTextLines;

	public GameObject MainMenuObj;
	public GameObject ArcadeModeDifficultyObj;
	public GameObject StoryModeDifficultyObj;
	public GameObject StoryModeChapterSelectObj;
	public GameObject MusicRoomObj;
	public GameObject OptionsObj;
	public GameObject TrainingRoomObj;
	public GameObject FullCanvasObj;

	public GameObject[] MainMenuDescriptions;

	public Transform CameraTrans;
	public Transform HighlightTrans;

	/// <summary>
	/// Index of the selected line in the current menu's line array. It also indexes
	/// MainMenuDescriptions, ChapterIcons, MusicRoomList and OptionsMenuTexts, so each of those
	/// needs at least as many entries as its menu has lines.
	/// </summary>
	public int CurrentOption;

	public AudioSource MenuClickSource;
	public AudioSource MenuClick2Source;
	public AudioSource MenuConfirmSource;

	/// <summary>
	/// Seconds left before the Music Room starts the chosen clip; each Fire press there resets it
	/// to 0.5.
	/// </summary>
	public float AudioDelayTimer = 0.25f;

	/// <summary>
	/// 0 while the menus take input and 1 once a run has been chosen; nothing here sets it back,
	/// because the object is destroyed when loading begins.
	/// </summary>
	public int StartLoading;

	public Camera TitleCam;
	public GameObject LoadScreen;

	public Text ChapterDisplay;

	/// <summary>
	/// StartLoadingSequence writes both to PlayerPrefs. Only 0 and 1 are set here: DifficultyLevel
	/// 0 goes with the relaxed score tables and 1 with the normal ones, and GameMode 0 is story
	/// while 1 is arcade.
	/// </summary>
	public int DifficultyLevel;
	public int GameMode;

	public int ChapterSelected;

	public AudioClip[] MusicRoomList;
	public AudioSource MusicRoomAudioSource;

	public bool NowPlayingMusicRoom;
	public Text NowPlayingText;

	/// <summary>
	/// Edge latches for the stick: a latch is set when a move is taken and cleared only once the
	/// axis is back inside ±0.2, so holding the stick moves one step, not one step per frame.
	/// </summary>
	public bool ResetVert = false;
	public bool ResetHori = false;

	public GameObject TitleScreenMusic;

	public Text[] OptionsMenuTexts;

	public int OptMusicVolume;
	public int OptSFXVolume;
	public int OptHUD;
	public int OptAA;
	public int OptVsync;

	public AudioSource TitleScreenMusicSource;

	/// <summary>
	/// Index into MusicRoomList of the clip to start when the delay runs out.
	/// </summary>
	public int SongToPlay;

	public GameObject TutorialText;

	public float HighScoreArcadeNormal;
	public Text HighScoreArcadeNormalDisplay;

	public float[] ArcadeNormalHighScores;
	public float[] ArcadeRelaxedHighScores;

	public string[] ArcadeNormalHighScoresNames;
	public string[] ArcadeRelaxedHighScoresNames;

	public Text ArcadeNormalHighScoresDisplay;
	public Text ArcadeRelaxedHighScoresDisplay;

	public Text ArcadeNormalHighScoresNamesDisplay;
	public Text ArcadeRelaxedHighScoresNamesDisplay;

	public GameObject RelaxedScoresDisplay;
	public GameObject NormalScoresDisplay;

	public Text StoryModeHighScoreDisplay;
	public int[] StoryModeHighScores;
	public Sprite[] ChapterIcons;
	public Image ChapterIconDisplay;
	/// <summary>
	/// Vertical distance added to the camera's world y each frame when placing ChapterDisplay.
	/// </summary>
	public float CameraOffset;
	public Sprite ChapterIconBackdrop;

	void Start () 
	{
		// HUD, AA and Vsync read as 0 when they were never saved.
		OptMusicVolume = PlayerPrefs.GetInt ("MusicVolume", 100);
		OptSFXVolume = PlayerPrefs.GetInt ("SFXVolume", 100);
		OptHUD = PlayerPrefs.GetInt ("HUD");
		OptAA = PlayerPrefs.GetInt ("AA");
		OptVsync = PlayerPrefs.GetInt ("Vsync");
		// On a first run, with no saved volumes, both start at full.
		AudioListener.volume = OptSFXVolume / 100f;
		// Fallbacks set before the switches below; they stay in place only when a saved AA or
		// Vsync index matches none of the cases.
		QualitySettings.antiAliasing = 8;
		QualitySettings.vSyncCount = 0;
		// Slot i of each table reads the key name plus i, for example "ArcadeNormalHighScores3",
		// and a missing key gives 0 or an empty name. The loop is bounded by the normal scores
		// length, so the other three arrays must be at least that long, and the arcade screen
		// reads slots 0 to 9.
		for (int i = 0; i < ArcadeNormalHighScores.Length; i++) 
		{
			ArcadeNormalHighScores [i] = PlayerPrefs.GetInt ("ArcadeNormalHighScores" + i);
			ArcadeRelaxedHighScores [i] = PlayerPrefs.GetInt ("ArcadeRelaxedHighScores" + i);
			ArcadeNormalHighScoresNames [i] = PlayerPrefs.GetString ("ArcadeNormalHighScoresNames" + i);
			ArcadeRelaxedHighScoresNames [i] = PlayerPrefs.GetString ("ArcadeRelaxedHighScoresNames" + i);
		}
		// The stored AA option is an index from 0 to 3 that maps to 0, 2, 4 or 8 samples, the same
		// mapping the Options menu uses.
		switch (OptAA) 
		{
		case 0:
			QualitySettings.antiAliasing = 0;
			break;
		case 1:
			QualitySettings.antiAliasing = 2;
			break;
		case 2:
			QualitySettings.antiAliasing = 4;
			break;
		case 3:
			QualitySettings.antiAliasing = 8;
			break;
		}
		// The stored index is used directly as the vSyncCount.
		switch (OptVsync) 
		{
		case 0:
			QualitySettings.vSyncCount = 0;
			break;
		case 1:
			QualitySettings.vSyncCount = 1;
			break;
		case 2:
			QualitySettings.vSyncCount = 2;
			break;
		}
	}

	/// <summary>
	/// Returns the text lines of the menu in CurrentMenu. Callers index the result with
	/// CurrentOption and use its Length to wrap navigation; Title and TrainingRoom get the main
	/// menu lines.
	/// </summary>
	Text[] MenuLineRegistry()
	{
		switch (CurrentMenu) 
		{
		case Menu.MainMenu:
			return MainMenuTextLines;
		case Menu.StoryModeChapterSelect:
			return StoryModeChapterSelectTextLines;
		case Menu.StoryModeDifficulty:
			return StoryModeDifficultyTextLines;
		case Menu.ArcadeModeDifficulty:
			return ArcadeModeDifficultyTextLines;
		case Menu.MusicRoom:
			return MusicRoomTextLines;
		case Menu.Options:
			return OptionsTextLines;
		default:
			return MainMenuTextLines;
		}
	}

	/// <summary>
	/// Maps a chapter selection index from 0 to 16 to its label; any other value gives an empty
	/// string.
	/// </summary>
	string ChapterLineRegistry()
	{
		switch (CurrentOption) 
		{
		case 0:
			return "Chapter 0X";
		case 1:
			return "Chapter 1A";
		case 2:
			return "Chapter 1B";
		case 3:
			return "Chapter 2A";
		case 4:
			return "Chapter 2B";
		case 5:
			return "Chapter 3A";
		case 6:
			return "Chapter 3B";
		case 7:
			return "Chapter 4A";
		case 8:
			return "Chapter 4B";
		case 9:
			return "Chapter 5A";
		case 10:
			return "Chapter 5B";
		case 11:
			return "Chapter 6A";
		case 12:
			return "Chapter 6B";
		case 13:
			return "Chapter 7A";
		case 14:
			return "Chapter 7B";
		case 15:
			return "Chapter 8A";
		case 16:
			return "Chapter 0Y";
		default:
			return "";
		}
	}

	/// <summary>
	/// Activates the panel for CurrentMenu and deactivates the other six. Title has no case, so
	/// setting it leaves the panels as they were. Call this after every change of CurrentMenu.
	/// </summary>
	void UpdateMenuDisplay()
	{
		switch (CurrentMenu) 
		{
		case Menu.MainMenu:
			MainMenuObj.SetActive (true);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.ArcadeModeDifficulty:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (true);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.StoryModeDifficulty:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (true);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.StoryModeChapterSelect:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (true);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.MusicRoom:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (true);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.Options:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (true);
			TrainingRoomObj.SetActive (false);
			break;
		case Menu.TrainingRoom:
			MainMenuObj.SetActive (false);
			ArcadeModeDifficultyObj.SetActive (false);
			StoryModeDifficultyObj.SetActive (false);
			StoryModeChapterSelectObj.SetActive (false);
			MusicRoomObj.SetActive (false);
			OptionsObj.SetActive (false);
			TrainingRoomObj.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Called every frame while StartLoading is 1. Until the camera's local z reaches 1000 it moves
	/// forward at 1500 units a second; at 60 frames a second that is 25 units a frame, so a start
	/// at z 0 takes about 40 frames. On the first frame past 1000 it saves the run settings and
	/// starts the scene load.
	/// </summary>
	void StartLoadingSequence()
	{
		if (CameraTrans.localPosition.z < 1000) 
		{
			if (TitleScreenMusic != null) 
			{
				TitleScreenMusic.SetActive (false);
			}
			// Scaling by deltaTime keeps the fly-out speed the same at any frame rate.
			CameraTrans.localPosition = new Vector3 (CameraTrans.localPosition.x, CameraTrans.localPosition.y, CameraTrans.localPosition.z + (Time.deltaTime * 1500f));
		} 
		else 
		{
			TitleCam.enabled = false;
			if (TitleScreenMusic != null) 
			{
				TitleScreenMusic.SetActive (false);
			}
			// Arcade score, lives and the dialogue log are reset for every new run, story or
			// arcade.
			PlayerPrefs.SetInt ("DifficultyLevel", DifficultyLevel);
			PlayerPrefs.SetInt ("GameMode", GameMode);
			PlayerPrefs.SetInt ("ArcadeScore", 0);
			PlayerPrefs.SetString ("SavedDialogueLog", string.Empty);
			PlayerPrefs.SetInt ("ArcadeLives", 5);
			// For chapters 1 to 16 the saved Stage is the chapter index halved and rounded down,
			// so 7 gives Stage 3 and 8 gives Stage 4. Odd indices load "TheReturn" and even ones
			// load an interlude scene: "InterludeFriends" up to 8 and "MimiWaicluseTogether" from
			// 10. Index 0 loads "IntroSequence" with Stage 0, and an index outside 0 to 16 loads
			// nothing.
			switch (ChapterSelected) 
			{
			case 0:
				PlayerPrefs.SetInt("Stage", 0);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("IntroSequence");
				break;
			case 1:
				PlayerPrefs.SetInt("Stage", 0);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 2:
				PlayerPrefs.SetInt("Stage", 1);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("InterludeFriends");
				break;
			case 3:
				PlayerPrefs.SetInt("Stage", 1);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 4:
				PlayerPrefs.SetInt("Stage", 2);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("InterludeFriends");
				break;
			case 5:
				PlayerPrefs.SetInt("Stage", 2);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 6:
				PlayerPrefs.SetInt("Stage", 3);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("InterludeFriends");
				break;
			case 7:
				PlayerPrefs.SetInt("Stage", 3);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 8:
				PlayerPrefs.SetInt("Stage", 4);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("InterludeFriends");
				break;
			case 9:
				PlayerPrefs.SetInt("Stage", 4);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 10:
				PlayerPrefs.SetInt("Stage", 5);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("MimiWaicluseTogether");
				break;
			case 11:
				PlayerPrefs.SetInt("Stage", 5);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 12:
				PlayerPrefs.SetInt("Stage", 6);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("MimiWaicluseTogether");
				break;
			case 13:
				PlayerPrefs.SetInt("Stage", 6);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 14:
				PlayerPrefs.SetInt("Stage", 7);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("MimiWaicluseTogether");
				break;
			case 15:
				PlayerPrefs.SetInt("Stage", 7);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("TheReturn");
				break;
			case 16:
				PlayerPrefs.SetInt("Stage", 8);
				LoadScreen.SetActive (true);
				LoadScreen.GetComponent<LoadingScreen> ().LoadScene ("MimiWaicluseTogether");
				break;
			}
			// Destroying this object stops Update, so StartLoadingSequence does not run again
			// after this frame.
			Destroy (this.gameObject);
		}
	}
	
	/// <summary>
	/// Each frame this sets the title music, handles the current menu's input, moves the selection
	/// with the vertical axis, then places the camera, highlight and chapter label for the menu and
	/// option the frame ends on.
	/// </summary>
	void Update () 
	{
		// Title music is switched off only while the Music Room is open, so the two never play
		// over each other.
		if (CurrentMenu != Menu.MusicRoom) 
		{
			if (TitleScreenMusic != null) 
			{
				TitleScreenMusic.SetActive (true);
			}
		} 
		else if (TitleScreenMusic != null) 
		{
			TitleScreenMusic.SetActive (false);
		}
		switch (CurrentMenu) 
		{
		case Menu.MainMenu:
			// Fire opens the option under CurrentOption, and option 5 quits. Most branches reset
			// CurrentOption to 0 before UpdateMenuDisplay so the new menu starts on its first
			// line.
			switch (CurrentOption) 
			{
			case 0:
				if (Input.GetButtonDown ("Fire")) 
				{
					GameMode = 0;
					CurrentMenu = Menu.StoryModeDifficulty;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					UpdateMenuDisplay ();
				}
				break;
			case 1:
				if (Input.GetButtonDown ("Fire")) 
				{
					GameMode = 1;
					CurrentMenu = Menu.ArcadeModeDifficulty;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					UpdateMenuDisplay ();
				}
				break;
			case 2:
				if (Input.GetButtonDown ("Fire")) 
				{
					CurrentMenu = Menu.TrainingRoom;
					MenuConfirmSource.Play ();
					CurrentOption = 2;
					UpdateMenuDisplay ();
				}
				break;
			case 3:
				if (Input.GetButtonDown ("Fire")) 
				{
					CurrentMenu = Menu.MusicRoom;
					// Hidden on entry; from then on the Music Room branch sets it every frame.
					NowPlayingText.enabled = false;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					UpdateMenuDisplay ();
				}
				break;
			case 4:
				if (Input.GetButtonDown ("Fire")) 
				{
					CurrentMenu = Menu.Options;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					UpdateMenuDisplay ();
				}
				break;
			case 5:
				if (Input.GetButtonDown ("Fire")) 
				{
					Application.Quit ();
				}
				break;
			}
			// Shows only the description whose index matches the selected line.
			for (int i = 0; i < MainMenuDescriptions.Length; i++) 
			{
				if (CurrentOption == i) 
				{
					MainMenuDescriptions [i].SetActive (true);
				} 
				else 
				{
					MainMenuDescriptions [i].SetActive (false);
				}
			}
			break;
		case Menu.StoryModeChapterSelect:
			// Label and icon follow the selection only until a chapter is chosen, then stay fixed
			// during the fly-out.
			if (StartLoading == 0) 
			{
				ChapterDisplay.text = ChapterLineRegistry ();
				// ChapterIcons needs an entry for every chapter line, up to index 16.
				ChapterIconDisplay.sprite = ChapterIcons [CurrentOption];
				if (Input.GetButtonDown ("Fire")) 
				{
					// StartLoadingSequence reads ChapterSelected, so the choice is copied here
					// before loading starts.
					ChapterSelected = CurrentOption;
					GameMode = 0;
					StartLoading = 1;
					MenuConfirmSource.Play ();
				}
			}
			if (StartLoading == 1) 
			{
				StartLoadingSequence ();
			}
			StoryModeHighScoreDisplay.text = string.Empty;
			// Only the odd chapter indices from 1 to 15 have a story high score. Option n shows
			// StoryModeHighScores[(n - 1) / 2], so option 7 shows slot 3; every other option keeps
			// the empty text set above.
			switch (CurrentOption) 
			{
			case 1:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [0];
				break;
			case 3:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [1];
				break;
			case 5:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [2];
				break;
			case 7:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [3];
				break;
			case 9:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [4];
				break;
			case 11:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [5];
				break;
			case 13:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [6];
				break;
			case 15:
				StoryModeHighScoreDisplay.text = "High Score: " + StoryModeHighScores [7];
				break;
			}
			// Back is ignored once the fly-out has started, so the load always finishes.
			if (StartLoading == 0 && Input.GetButtonDown ("Grab")) 
			{
				CurrentMenu = Menu.StoryModeDifficulty;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		// Option 0 shows the relaxed table and option 1 the normal table, each rebuilt every frame
		// as ten lines, so the score and name arrays must hold at least ten entries.
		case Menu.ArcadeModeDifficulty:
			if (StartLoading == 0) 
			{
				switch (CurrentOption) 
				{
				case 0:
					RelaxedScoresDisplay.SetActive (true);
					NormalScoresDisplay.SetActive (false);
					ArcadeRelaxedHighScoresDisplay.text = ArcadeRelaxedHighScores [0] + "\n" + ArcadeRelaxedHighScores [1] + "\n" + ArcadeRelaxedHighScores [2] + "\n" + ArcadeRelaxedHighScores [3] + "\n" + ArcadeRelaxedHighScores [4] + "\n" + ArcadeRelaxedHighScores [5] + "\n" + ArcadeRelaxedHighScores [6] + "\n" + ArcadeRelaxedHighScores [7] + "\n" + ArcadeRelaxedHighScores [8] + "\n" + ArcadeRelaxedHighScores [9];
					ArcadeRelaxedHighScoresNamesDisplay.text = ArcadeRelaxedHighScoresNames [0] + "\n" + ArcadeRelaxedHighScoresNames [1] + "\n" + ArcadeRelaxedHighScoresNames [2] + "\n" + ArcadeRelaxedHighScoresNames [3] + "\n" + ArcadeRelaxedHighScoresNames [4] + "\n" + ArcadeRelaxedHighScoresNames [5] + "\n" + ArcadeRelaxedHighScoresNames [6] + "\n" + ArcadeRelaxedHighScoresNames [7] + "\n" + ArcadeRelaxedHighScoresNames [8] + "\n" + ArcadeRelaxedHighScoresNames [9];
					if (Input.GetButtonDown ("Fire")) 
					{
						// Arcade always passes chapter 0 to StartLoadingSequence; the two options
						// differ only in DifficultyLevel.
						ChapterSelected = 0;
						DifficultyLevel = 0;
						StartLoading = 1;
						MenuConfirmSource.Play ();
					}
					break;
				case 1:
					RelaxedScoresDisplay.SetActive (false);
					NormalScoresDisplay.SetActive (true);
					ArcadeNormalHighScoresDisplay.text = ArcadeNormalHighScores [0] + "\n" + ArcadeNormalHighScores [1] + "\n" + ArcadeNormalHighScores [2] + "\n" + ArcadeNormalHighScores [3] + "\n" + ArcadeNormalHighScores [4] + "\n" + ArcadeNormalHighScores [5] + "\n" + ArcadeNormalHighScores [6] + "\n" + ArcadeNormalHighScores [7] + "\n" + ArcadeNormalHighScores [8] + "\n" + ArcadeNormalHighScores [9];
					ArcadeNormalHighScoresNamesDisplay.text = ArcadeNormalHighScoresNames [0] + "\n" + ArcadeNormalHighScoresNames [1] + "\n" + ArcadeNormalHighScoresNames [2] + "\n" + ArcadeNormalHighScoresNames [3] + "\n" + ArcadeNormalHighScoresNames [4] + "\n" + ArcadeNormalHighScoresNames [5] + "\n" + ArcadeNormalHighScoresNames [6] + "\n" + ArcadeNormalHighScoresNames [7] + "\n" + ArcadeNormalHighScoresNames [8] + "\n" + ArcadeNormalHighScoresNames [9];
					if (Input.GetButtonDown ("Fire")) 
					{
						ChapterSelected = 0;
						DifficultyLevel = 1;
						StartLoading = 1;
						MenuConfirmSource.Play ();
					}
					break;
				}
			}
			if (StartLoading == 1) 
			{
				StartLoadingSequence ();
			}
			if (StartLoading == 0 && Input.GetButtonDown ("Grab")) 
			{
				CurrentMenu = Menu.MainMenu;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		case Menu.StoryModeDifficulty:
			// Difficulty 0 reads the relaxed story score keys and difficulty 1 the normal ones,
			// slot i from the key name plus i, so chapter select shows the table for the chosen
			// difficulty. A missing key gives 0.
			switch (CurrentOption) 
			{
			case 0:
				if (Input.GetButtonDown ("Fire")) 
				{
					DifficultyLevel = 0;
					CurrentMenu = Menu.StoryModeChapterSelect;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					for (int i = 0; i < StoryModeHighScores.Length; i++) 
					{
						StoryModeHighScores [i] = PlayerPrefs.GetInt ("StoryModeRelaxedHighScoresStage" + i);
					}
					// The backdrop shows until the next frame, when the chapter branch sets the
					// icon for the selection.
					ChapterIconDisplay.sprite = ChapterIconBackdrop;
					UpdateMenuDisplay ();
				}
				break;
			case 1:
				if (Input.GetButtonDown ("Fire")) 
				{
					DifficultyLevel = 1;
					CurrentMenu = Menu.StoryModeChapterSelect;
					MenuConfirmSource.Play ();
					CurrentOption = 0;
					for (int i = 0; i < StoryModeHighScores.Length; i++) 
					{
						StoryModeHighScores [i] = PlayerPrefs.GetInt ("StoryModeNormalHighScoresStage" + i);
					}
					ChapterIconDisplay.sprite = ChapterIconBackdrop;
					UpdateMenuDisplay ();
				}
				break;
			}
			// This Back has no StartLoading check, unlike chapter select and arcade, because no
			// load can start from this screen.
			if (Input.GetButtonDown ("Grab")) 
			{
				CurrentMenu = Menu.MainMenu;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		case Menu.MusicRoom:
			// Music Room volume is forced to 0.5 every frame the room is open and set to 0 on
			// leaving.
			MusicRoomAudioSource.volume = 0.5f;
			NowPlayingText.enabled = MusicRoomAudioSource.isPlaying;
			// Fire stops playback and arms the delay, and the clip starts once AudioDelayTimer
			// runs out below; at 60 frames a second the 0.5 s delay lasts about 30 frames.
			if (Input.GetButtonDown ("Fire")) 
			{
				MusicRoomAudioSource.Stop ();
				AudioDelayTimer = 0.5f;
				NowPlayingMusicRoom = false;
				SongToPlay = CurrentOption;
				// Moves the "now playing" label level with the chosen track's line.
				NowPlayingText.transform.position = new Vector3 (NowPlayingText.transform.position.x, MenuLineRegistry () [CurrentOption].transform.position.y, NowPlayingText.transform.position.z);
			}
			// While this flag is false the label is shown and the timer counts down. At zero the
			// clip at SongToPlay starts and the flag is set, so each choice plays only once.
			// MusicRoomList needs an entry for every track line.
			if (NowPlayingMusicRoom == false) 
			{
				NowPlayingText.enabled = true;
				if (AudioDelayTimer > 0f) 
				{
					AudioDelayTimer -= Time.deltaTime;
				} 
				else 
				{
					MusicRoomAudioSource.clip = MusicRoomList [SongToPlay];
					MusicRoomAudioSource.Play ();
					NowPlayingMusicRoom = true;
				}
			}
			// Leaving does not clear NowPlayingMusicRoom, so the next visit starts no track on its
			// own unless the room was left mid-countdown.
			if (Input.GetButtonDown ("Grab")) 
			{
				NowPlayingText.enabled = false;
				MusicRoomAudioSource.Stop ();
				MusicRoomAudioSource.volume = 0f;
				CurrentMenu = Menu.MainMenu;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		case Menu.Options:
			// Value texts are coloured the same way as the menu lines below: light grey for the
			// selected one, dark grey for the rest.
			for (int i = 0; i < OptionsMenuTexts.Length; i++) 
			{
				if (CurrentOption == i) 
				{
					OptionsMenuTexts [CurrentOption].color = new Color (0.8515625f, 0.8515625f, 0.8515625f, 1f);
				} 
				else 
				{
					OptionsMenuTexts [i].color = new Color (0.1640625f, 0.1640625f, 0.1640625f, 1f);
				}
			}
			// Add is -1, 0 or 1 for this frame, and the ResetHori latch gives one step per push of
			// the stick.
			int Add = 0;
			if (Input.GetAxis ("Horizontal") < -0.2f) 
			{
				if (ResetHori == false) 
				{
					ResetHori = true;
					Add = -1;
				}
			} 
			else if (Input.GetAxis ("Horizontal") > 0.2f) 
			{
				if (ResetHori == false) 
				{
					ResetHori = true;
					Add = 1;
				}
			} 
			else 
			{
				ResetHori = false;
			}
			// Each setting wraps past its ends instead of clamping. Volumes move in steps of 5, so
			// 100 + 5 = 105 becomes 0 and 0 - 5 = -5 becomes 100.
			switch (CurrentOption) 
			{
			case 0:
				OptMusicVolume = OptMusicVolume + (Add * 5);
				if (OptMusicVolume > 100) 
				{
					OptMusicVolume = 0;
				}
				if (OptMusicVolume < 0) 
				{
					OptMusicVolume = 100;
				}
				// Music volume is applied to the title music right away so the change can be
				// heard.
				TitleScreenMusicSource.volume = OptMusicVolume / 100f;
				break;
			case 1:
				OptSFXVolume = OptSFXVolume + (Add * 5);
				if (OptSFXVolume > 100) 
				{
					OptSFXVolume = 0;
				}
				if (OptSFXVolume < 0) 
				{
					OptSFXVolume = 100;
				}
				break;
			case 2:
				// HUD toggles between 0, shown as "On", and 1, shown as "Off"; this screen only
				// saves it and does not apply it.
				OptHUD = OptHUD + Add;
				if (OptHUD > 1) 
				{
					OptHUD = 0;
				}
				if (OptHUD < 0) 
				{
					OptHUD = 1;
				}
				break;
			case 3:
				OptAA = OptAA + Add;
				if (OptAA > 3) 
				{
					OptAA = 0;
				}
				if (OptAA < 0) 
				{
					OptAA = 3;
				}
				break;
			case 4:
				// In this menu Vsync cycles only between 1 and 2.
				OptVsync = OptVsync + Add;
				if (OptVsync > 2) 
				{
					OptVsync = 1;
				}
				if (OptVsync < 1) 
				{
					OptVsync = 2;
				}
				break;
			}
			// Settings take effect as they change but reach PlayerPrefs only when Back is pressed
			// below.
			OptionsMenuTexts [0].text = "" + OptMusicVolume;
			OptionsMenuTexts [1].text = "" + OptSFXVolume;
			// SFX volume drives AudioListener.volume, the global listener level.
			AudioListener.volume = OptSFXVolume / 100f;
			switch (OptHUD) 
			{
			case 0:
				OptionsMenuTexts [2].text = "On";
				break;
			case 1:
				OptionsMenuTexts [2].text = "Off";
				break;
			}
			switch (OptAA) 
			{
			case 0:
				OptionsMenuTexts [3].text = "None";
				QualitySettings.antiAliasing = 0;
				break;
			case 1:
				OptionsMenuTexts [3].text = "2x";
				QualitySettings.antiAliasing = 2;
				break;
			case 2:
				OptionsMenuTexts [3].text = "4x";
				QualitySettings.antiAliasing = 4;
				break;
			case 3:
				OptionsMenuTexts [3].text = "8x";
				QualitySettings.antiAliasing = 8;
				break;
			}
			switch (OptVsync) 
			{
			case 0:
				OptionsMenuTexts [4].text = "If you see this contact Alex this is a bug";
				QualitySettings.vSyncCount = 0;
				break;
			case 1:
				OptionsMenuTexts [4].text = "60 FPS";
				QualitySettings.vSyncCount = 1;
				break;
			case 2:
				OptionsMenuTexts [4].text = "30 FPS";
				QualitySettings.vSyncCount = 2;
				break;
			}
			// Back saves all five options under the keys Start reads, then returns to the main
			// menu.
			if (Input.GetButtonDown ("Grab")) 
			{
				PlayerPrefs.SetInt ("MusicVolume", OptMusicVolume);
				PlayerPrefs.SetInt ("SFXVolume", OptSFXVolume);
				PlayerPrefs.SetInt ("HUD", OptHUD);
				PlayerPrefs.SetInt ("AA", OptAA);
				PlayerPrefs.SetInt ("Vsync", OptVsync);
				CurrentMenu = Menu.MainMenu;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		case Menu.TrainingRoom:
			// Training has no line list of its own. The tutorial text stays up until "Start" or
			// Escape returns to the main menu, and "Grab" does nothing here.
			TutorialText.SetActive (true);
			if (Input.GetButtonDown ("Start") || Input.GetKeyDown("escape")) 
			{
				TutorialText.SetActive (false);
				CurrentMenu = Menu.MainMenu;
				MenuClick2Source.Play ();
				CurrentOption = 0;
				UpdateMenuDisplay ();
			}
			break;
		}
		// Vertical moves are ignored in TrainingRoom. Elsewhere down adds 1 and up subtracts 1,
		// wrapping at the current menu's line count: with 6 lines, option 5 moves down to 0 and
		// option 0 moves up to 5.
		if (CurrentMenu != Menu.TrainingRoom) 
		{
			if (Input.GetAxis ("Vertical") < -0.2f) 
			{
				if (ResetVert == false) 
				{
					ResetVert = true;
					if (CurrentMenu != Menu.MusicRoom) 
					{
						// Navigation clicks are silent in the Music Room.
						MenuClickSource.Play ();
					}
					CurrentOption++;
					if (CurrentOption >= MenuLineRegistry ().Length) 
					{
						CurrentOption = 0;
					}
				}
			} 
			else if (Input.GetAxis ("Vertical") > 0.2f) 
			{
				if (ResetVert == false) 
				{
					ResetVert = true;
					if (CurrentMenu != Menu.MusicRoom) 
					{
						MenuClickSource.Play ();
					}
					CurrentOption--;
					if (CurrentOption < 0) 
					{
						CurrentOption = MenuLineRegistry ().Length - 1;
					}
				}
			} 
			else 
			{
				ResetVert = false;
			}
		}
		CameraTrans.localPosition = new Vector3 (CameraTrans.localPosition.x, Mathf.Lerp (CameraTrans.localPosition.y, MenuLineRegistry () [CurrentOption].transform.localPosition.y, Time.deltaTime * 7f), CameraTrans.localPosition.z);
		if (CurrentMenu != Menu.TrainingRoom) 
		{
			// The highlight snaps to the selected line's world y, while the camera eases toward
			// it.
			HighlightTrans.position = new Vector3 (HighlightTrans.position.x, MenuLineRegistry () [CurrentOption].transform.position.y, HighlightTrans.position.z);
			for (int i = 0; i < MenuLineRegistry ().Length; i++) 
			{
				if (CurrentOption == i) 
				{
					MenuLineRegistry () [CurrentOption].color = new Color (0.8515625f, 0.8515625f, 0.8515625f, 1f);
				} 
				else 
				{
					MenuLineRegistry () [i].color = new Color (0.1640625f, 0.1640625f, 0.1640625f, 1f);
				}
			}
		} 
		else 
		{
			// Parks the highlight far above the view while the tutorial is shown.
			HighlightTrans.position = new Vector3 (HighlightTrans.position.x, 10000f, HighlightTrans.position.z);
		}
		// Keeps the chapter label at a fixed offset from the camera's height every frame,
		// whichever menu is open.
		ChapterDisplay.transform.position = new Vector3 (ChapterDisplay.transform.position.x, CameraTrans.position.y + CameraOffset, ChapterDisplay.transform.position.z);
	}
}

/*
 * Lets an arcade player enter a name and then see the updated top-ten list. Start loads the
 * difficulty's scores and names from PlayerPrefs and inserts the final score at its rank, shifting
 * lower entries down. In phase 0, Update moves a cursor over a grid of on-screen keys using
 * edge-triggered stick input. Fire appends a key and Grab deletes one. Picking key 65 saves the
 * whole table and switches to phase 1. Phase 1 shows the table and loads the title screen on Fire.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighScoreEntry : MonoBehaviour {

	/// <summary>
	/// These are parallel arrays of scores and names by rank, with 0 at the top; the display code
	/// reads indices 0 to 9.
	/// </summary>
	public int[] ArcadeHighScores;
	public string[] ArcadeHighScoresNames;

	public Text ArcadeHighScoresDisplay;
	public Text ArcadeHighScoresNamesDisplay;

	public GameMaster GameMasterScript;

	public int FinalScore;
	/// <summary>
	/// Ranking is the index where FinalScore was inserted; the typed name is written to the same
	/// index.
	/// </summary>
	public int Ranking;

	public int Phase = 0;
	//Phase 0 - Score Entry Phase
	//Phase 1 - High Score Table Phase

	public Text[] KeyboardEntries;
	/// <summary>
	/// Keys form rows of 13 starting at 0, 13, 26 and 39. The last row runs from 52 to 65, and its
	/// final key, 65, saves and exits.
	/// </summary>
	public int CurrentKeyboardSelection = 0;
	public RectTransform KeyboardSelector;
	public string CurrentKeyboardSelectionString;
	public string EntryName;
	/// <summary>
	/// NameLength counts the keys appended to EntryName, up to 15; Insert and Remove use it as the
	/// end position.
	/// </summary>
	public int NameLength = 0;


	public Text FinalScoreDisplay;
	public Text NameEntryDisplay;

	public LoadingScreen LoadScr;

	public GameObject KeyboardScreen;
	public GameObject ResultsScreen;

	public int DifficultyLevel;
	public Text DifficultyDisplay;

	public GameObject[] ObjectsToDisable;

	/// <summary>
	/// Each flag is set after one move, so holding the stick moves the cursor only once. It is
	/// cleared when the axis returns inside ±0.2.
	/// </summary>
	public bool ResetVert;
	public bool ResetHori;

	public AudioSource[] MenuClickAudioSources;

	// Use this for initialization
	void Start () {

		for (int i = 0; i < ObjectsToDisable.Length; i++) {
			if (ObjectsToDisable [i] != null) {
				ObjectsToDisable [i].SetActive (false);
			}
		}

		//Check which difficulty leaderboard to retrieve from
		DifficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");

		// Keys are the table prefix plus the rank, e.g. ArcadeNormalHighScores3 for rank 3 on
		// difficulty 1. Any other difficulty reads the Relaxed table.
		for (int i = 0; i < ArcadeHighScores.Length; i++) {
			if (DifficultyLevel == 1) {
				ArcadeHighScores [i] = PlayerPrefs.GetInt ("ArcadeNormalHighScores" + i);
				ArcadeHighScoresNames [i] = PlayerPrefs.GetString ("ArcadeNormalHighScoresNames" + i);
			} else {
				ArcadeHighScores [i] = PlayerPrefs.GetInt ("ArcadeRelaxedHighScores" + i);
				ArcadeHighScoresNames [i] = PlayerPrefs.GetString ("ArcadeRelaxedHighScoresNames" + i);
			}
		} //Sets the values to the currently stored high score

		//Falls back to the stored arcade score when no GameMaster is assigned
		if (GameMasterScript != null) {
			FinalScore = GameMasterScript.Score;
		} else {
			FinalScore = PlayerPrefs.GetInt ("ArcadeScore");
		}

		// The loop walks up from the last rank, copying each entry one place down while FinalScore
		// is at least as high, and stops under the first higher entry. With scores 100, 90, down
		// to 10 and FinalScore 75, ranks 9 to 3 shift. Then 75 < 80 at rank 2 gives Ranking 3, and
		// the table becomes 100, 90, 80, 75, 70 down to 20. A tie lands above the equal entry.
		for (int i = ArcadeHighScores.Length -1; i >= 0; i--) {
			if (FinalScore < ArcadeHighScores[i]) {
				Ranking = i + 1;
				// Setting i to 0 ends the loop after the next decrement.
				i = 0;
			} else if (i == 0) {
				Ranking = i;
			} else {
				ArcadeHighScores [i] = ArcadeHighScores [i - 1];
				ArcadeHighScoresNames [i] = ArcadeHighScoresNames [i - 1];
			}
		}

		// The old last entry has been pushed off. Ranking is a valid index only when FinalScore
		// beats the last entry.
		ArcadeHighScores [Ranking] = FinalScore;
	}
	
	// Update is called once per frame
	void Update () {
		switch (Phase) {
		case 0:
			//Y axis
			if (Input.GetAxis ("Vertical") < -0.2f) {
				if (ResetVert == false) {
					MenuClickAudioSources [0].Play ();
					ResetVert = true;
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					// Down moves one row (+13). From the last row it wraps to the same column of
					// the top row, and 65 goes to 12.
					if (CurrentKeyboardSelection == 52) {
						CurrentKeyboardSelection = 0;
					} else if (CurrentKeyboardSelection == 53) {
						CurrentKeyboardSelection = 1;
					} else if (CurrentKeyboardSelection == 54) {
						CurrentKeyboardSelection = 2;
					} else if (CurrentKeyboardSelection == 55) {
						CurrentKeyboardSelection = 3;
					} else if (CurrentKeyboardSelection == 56) {
						CurrentKeyboardSelection = 4;
					} else if (CurrentKeyboardSelection == 57) {
						CurrentKeyboardSelection = 5;	
					} else if (CurrentKeyboardSelection == 58) {
						CurrentKeyboardSelection = 6;	
					} else if (CurrentKeyboardSelection == 59) {
						CurrentKeyboardSelection = 7;	
					} else if (CurrentKeyboardSelection == 60) {
						CurrentKeyboardSelection = 8;	
					} else if (CurrentKeyboardSelection == 61) {
						CurrentKeyboardSelection = 9;	
					} else if (CurrentKeyboardSelection == 62) {
						CurrentKeyboardSelection = 10;	
					} else if (CurrentKeyboardSelection == 63) {
						CurrentKeyboardSelection = 11;	
					} else if (CurrentKeyboardSelection == 64) {
						CurrentKeyboardSelection = 12;	
					} else if (CurrentKeyboardSelection == 65) {
						CurrentKeyboardSelection = 12;	
					}else {
						CurrentKeyboardSelection += 13;
					}
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

				}
			} else if (Input.GetAxis ("Vertical") > 0.2f) {
				if (ResetVert == false) {
					MenuClickAudioSources [0].Play ();
					ResetVert = true;
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					// Up moves back one row (-13). From the top row it wraps to the same column of
					// the last row, e.g. 5 goes to 57.
					if (CurrentKeyboardSelection == 0) {
						CurrentKeyboardSelection = 52;
					} else if (CurrentKeyboardSelection == 1) {
						CurrentKeyboardSelection = 53;
					} else if (CurrentKeyboardSelection == 2) {
						CurrentKeyboardSelection = 54;
					} else if (CurrentKeyboardSelection == 3) {
						CurrentKeyboardSelection = 55;
					} else if (CurrentKeyboardSelection == 4) {
						CurrentKeyboardSelection = 56;
					} else if (CurrentKeyboardSelection == 5) {
						CurrentKeyboardSelection = 57;	
					} else if (CurrentKeyboardSelection == 6) {
						CurrentKeyboardSelection = 58;	
					} else if (CurrentKeyboardSelection == 7) {
						CurrentKeyboardSelection = 59;	
					} else if (CurrentKeyboardSelection == 8) {
						CurrentKeyboardSelection = 60;	
					} else if (CurrentKeyboardSelection == 9) {
						CurrentKeyboardSelection = 61;	
					} else if (CurrentKeyboardSelection == 10) {
						CurrentKeyboardSelection = 62;	
					} else if (CurrentKeyboardSelection == 11) {
						CurrentKeyboardSelection = 63;	
					} else if (CurrentKeyboardSelection == 12) {
						CurrentKeyboardSelection = 64;	
					} else {
						CurrentKeyboardSelection -= 13;
					}
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}

			} else {
				ResetVert = false;
			}
			//For X axis input
			if (Input.GetAxis ("Horizontal") < -0.2f) {
				if (ResetHori == false) {
					MenuClickAudioSources [0].Play ();
					ResetHori = true;
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					// Left from 0 wraps around to 65, the save key.
					if (CurrentKeyboardSelection == 0) {
						CurrentKeyboardSelection = 65;
					} else {
						CurrentKeyboardSelection -= 1;
					}
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

				}
			} else if (Input.GetAxis ("Horizontal") > 0.2f) {
				if (ResetHori == false) {
					MenuClickAudioSources [0].Play ();
					ResetHori = true;
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					// Right from 65 wraps to 52, the start of the last row.
					if (CurrentKeyboardSelection == 65) {
						CurrentKeyboardSelection = 52;
					} else {
						CurrentKeyboardSelection += 1;
					}
					KeyboardEntries [CurrentKeyboardSelection].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
			} else {
				ResetHori = false;
			}

			// The selector frame snaps to the chosen key's position every frame.
			KeyboardSelector.anchoredPosition = KeyboardEntries [CurrentKeyboardSelection].rectTransform.anchoredPosition;
			CurrentKeyboardSelectionString = KeyboardEntries [CurrentKeyboardSelection].text;


			//If fire button pressed
			if (Input.GetButtonDown ("Fire")) {
				if (CurrentKeyboardSelection == 65) {
					// if ENTER/BACK is pressed
					MenuClickAudioSources [2].Play ();
					// Writing the name into its rank before the loop is what puts it into the
					// saved table.
					ArcadeHighScoresNames [Ranking] = EntryName;

					//Save the highscores and highscore names to memory
					for (int i = 0; i < ArcadeHighScores.Length; i++) {
						if (DifficultyLevel == 1) {
							PlayerPrefs.SetInt ("ArcadeNormalHighScores" + i, ArcadeHighScores [i]);
							PlayerPrefs.SetString ("ArcadeNormalHighScoresNames" + i, ArcadeHighScoresNames [i]);
						} else {
							PlayerPrefs.SetInt ("ArcadeRelaxedHighScores" + i, ArcadeHighScores [i]);
							PlayerPrefs.SetString ("ArcadeRelaxedHighScoresNames" + i, ArcadeHighScoresNames [i]);
						}
							
					}
					// Phase 1 starts on the next frame. GetButtonDown is true only on the frame of
					// the press, so this Fire press does not also leave the results screen.
					Phase = 1; //Changes Phases
			} else {
					// if any other key is pressed
					if (NameLength < 15) {
						MenuClickAudioSources [2].Play ();
						// Each key's text goes at the end of the name. After 15 keys, Fire is
						// ignored and no sound plays.
						EntryName = EntryName.Insert (NameLength, KeyboardEntries [CurrentKeyboardSelection].text);
						NameLength += 1;
					}
				}
			}

			//If back button pressed
			if (Input.GetButtonDown ("Grab")) {
				if(NameLength > 0){
					MenuClickAudioSources [1].Play ();
					// Remove with one argument cuts from index NameLength-1 to the end, dropping
					// the last appended key.
					EntryName = EntryName.Remove (NameLength - 1);
					NameLength -= 1;
				}
			}

			NameEntryDisplay.text = "Enter Your Name: " + EntryName;
			// Shows the inserted score. The n0 format adds group separators, e.g. 12345 becomes
			// 12,345 in an English culture.
			FinalScoreDisplay.text = "Final Score: " + ArcadeHighScores [Ranking].ToString("n0");
			break;
		case 1:
			KeyboardScreen.SetActive (false);
			ResultsScreen.SetActive (true);

			if (DifficultyLevel == 1) {
				DifficultyDisplay.text = "NORMAL DIFFICULTY High Scores";
			} else {
				DifficultyDisplay.text = "RELAXED DIFFICULTY High Scores";
			}

			// The name is written again every frame, so the shown table matches the saved one.
			ArcadeHighScoresNames [Ranking] = EntryName;

			// The table has ten fixed rows, so both arrays need at least 10 entries.
			ArcadeHighScoresDisplay.text = ArcadeHighScores [0].ToString("n0") + "\n" +
				ArcadeHighScores [1].ToString("n0") + "\n" +
				ArcadeHighScores [2].ToString("n0") + "\n" +
				ArcadeHighScores [3].ToString("n0") + "\n" +
				ArcadeHighScores [4].ToString("n0") + "\n" +
				ArcadeHighScores [5].ToString("n0") + "\n" +
				ArcadeHighScores [6].ToString("n0") + "\n" +
				ArcadeHighScores [7].ToString("n0") + "\n" +
				ArcadeHighScores [8].ToString("n0") + "\n" +
				ArcadeHighScores [9].ToString("n0");
			ArcadeHighScoresNamesDisplay.text = ArcadeHighScoresNames [0] + "\n" +
				ArcadeHighScoresNames [1] + "\n" +
				ArcadeHighScoresNames [2] + "\n" +
				ArcadeHighScoresNames [3] + "\n" +
				ArcadeHighScoresNames [4] + "\n" +
				ArcadeHighScoresNames [5] + "\n" +
				ArcadeHighScoresNames [6] + "\n" +
				ArcadeHighScoresNames [7] + "\n" +
				ArcadeHighScoresNames [8] + "\n" +
				ArcadeHighScoresNames [9];

			if (Input.GetButtonDown ("Fire")) {
				LoadScr.gameObject.SetActive (true);
				LoadScr.LoadScene ("TitleScreen");
			}
			break;
		}
	}
}

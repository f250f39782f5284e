/*
 * Runs a play scene's session. Start reads saved settings from PlayerPrefs (mode, lives, score,
 * difficulty high score, stage and HUD). It keeps one stage object and picks its music and splash
 * image by that stage index. Other scripts report through LifeLost, ComboFinished and the enemy
 * counters, and Update turns these into the kill percentage and the score and lives text. In
 * arcade mode Update also runs a timed game-over sequence that ends in either high-score entry or
 * the title screen. It also drives a one-time fast-forward toward a marker. Start and Update do
 * nothing while IsTitleScreen is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMaster : MonoBehaviour {

	//Declared outside of Start so that the GameOver functions can access
	public int Score = 0;
	public Text ScoreDisplay;
	public Text HighScoreDisplay;
	public Text LivesDisplay;
	public Image LivesGraphicDisplay;

	public bool Paused = false;

	public GameObject PauseObject;

	public AudioSource Music;

	/// <summary>
	/// Stage indexes Stages, MainSongs and SplashScreenImages alike, so each array needs an entry
	/// at the chosen index.
	/// </summary>
	public int Stage = 0;
	public GameObject[] Stages;

	public StagesSelect StageSelect;
	public enum StagesSelect{
		Stage01 = 0,
		Stage02 = 1,
		Stage03 = 2,
		Stage04 = 3,
		Stage05 = 4,
	}

	public int ArcadeLives = 5;
	public bool TitleStageOverride = false;

	public AudioClip[] MainSongs;

	//SCORE STATS - Post Stage
	public int LivesLost = 0;
	public float Percentage = 0.0f;
	public int HighestCombo = 0;

	public int NumberOfEnemies;
	public int NumberOfEnemiesKilled;

	public Image SplashScreen;
	public Sprite[] SplashScreenImages;

	public Transform AutoFastForwardMarker;
	/// <summary>
	/// 0 waits for the marker object to become active, 1 fast-forwards and 2 is finished; the value
	/// never goes back.
	/// </summary>
	public int AutoFastForwardActive = 0;

	public Transform GameCameraTrans;

	public bool ArcadeMode = false;

	public PauseScript PauseScr;

	//ARCADE GAME OVER
	public float GameOverTimer;
	public float FinalScore;
	/// <summary>
	/// 0 is normal play, 1 a two-second pause and 2 the message plus a four-second wait. 3 has no
	/// case, so Update does nothing more for it.
	/// </summary>
	public int GameOverPhase = 0;
	public GameObject GameOverText;
	public GameObject FinalScoreDisplay;
	public Text FinalScoreText;
	public LoadingScreen LoadScr;

	public float CurrentHighScore;

	public GameObject AllEnemyClear;

	//Cheats
	public int CheatsEnabled;
	public bool IsTitleScreen;

	//Extra Life
	public float ExtraLifeCounter;
	public int ExtraLifeInterval;

	public GameObject HighScoreEntryObj;

	// Use this for initialization
	void Start () {
		if (IsTitleScreen == false) {
			AudioListener.pause = false;
			if (PlayerPrefs.GetInt ("GameMode") == 1) {
				ArcadeMode = true;
				ArcadeLives = PlayerPrefs.GetInt ("ArcadeLives");
				Score = PlayerPrefs.GetInt ("ArcadeScore");
				HighScoreDisplay.gameObject.SetActive (true);

				if (PlayerPrefs.GetInt ("DifficultyLevel") == 1) {
					// Seeds the live high score from slot 0 of the matching difficulty table;
					// Update raises it whenever Score passes it.
					CurrentHighScore = PlayerPrefs.GetInt ("ArcadeNormalHighScores0");
				} else {
					CurrentHighScore = PlayerPrefs.GetInt ("ArcadeRelaxedHighScores0");
				}
			} else {
				LivesDisplay.gameObject.SetActive (false);
			}

				
			CheatsEnabled = PlayerPrefs.GetInt ("EnableCheats");

			//Removes the HUD
			if (PlayerPrefs.GetInt ("HUD") == 1) {
				ScoreDisplay.enabled = false;
				HighScoreDisplay.enabled = false;
				LivesDisplay.enabled = false;
				LivesGraphicDisplay.enabled = false;
			}

			Music = GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioSource>();

			Stage = PlayerPrefs.GetInt ("Stage");

			if (TitleStageOverride == true) {
				//active a specific stage (for Title Screen)

				for (int i = 0; i < Stages.Length; i++) {
					// Keeps only the stage whose index equals the saved Stage and destroys every
					// other one.
					if (i == Stage) {
						Stages [i].SetActive (true);
						Stage = i;
					} else {
						Destroy (Stages [i]);
					}
				}

			} else {
				//Normal In Game Code

				for (int i = 0; i < Stages.Length; i++) {
					//If stage is not enabled
					if (Stages [i].activeSelf == false) {
						//Delete it from memory
						Destroy (Stages [i]);
					} else {
						//Else set current stage to enabled stage
						Stage = i;
					}
				}

				//Arcade Mode is turned off for normal in game stages
				ArcadeMode = false;
				// ArcadeMode is cleared on this path, so the arcade lives counter and game-over
				// sequence run only when TitleStageOverride is set.
				LivesDisplay.gameObject.SetActive (false);

			}

			Music.clip = MainSongs [Stage];
			Music.Play ();

			SplashScreen.sprite = SplashScreenImages [Stage];
		}
	}

	public void LifeLost(){
		LivesLost += 1;
		if (ArcadeMode == true) {
			// Lives drop only in arcade mode, while LivesLost counts every death for the
			// post-stage stats.
			ArcadeLives -= 1;
		}
	}

	public void ComboFinished (int ComboAmount) {
		if (ComboAmount > HighestCombo) {
			HighestCombo = ComboAmount;
		}
	}

	public void AddEnemyToCount(){
		NumberOfEnemies += 1;
	}

	public void AddEnemyToKillCount(){
		NumberOfEnemiesKilled += 1;
	}

	// Update is called once per frame
	void Update () {
		if (IsTitleScreen == false) {
			if (NumberOfEnemies > 0) {
				// For example, 3 killed out of 4 counted gives 75. The guard leaves Percentage
				// unchanged until an enemy has been counted.
				Percentage = ((float)NumberOfEnemiesKilled / NumberOfEnemies) * 100;
			}

			ScoreDisplay.text = "SCORE: " + Score.ToString ();

			if (Score > CurrentHighScore) {
				CurrentHighScore = Score;
			}

			HighScoreDisplay.text = "HI-SCORE: " + CurrentHighScore.ToString ();

			LivesDisplay.text = ArcadeLives.ToString ();

			if (ArcadeMode == true) {
				//GAME OVER
				switch (GameOverPhase) {
				// Only an exact 0 starts the sequence. FinalScore is frozen here, so the shown
				// final score ignores any later change to Score.
				case 0:
					//Game Runs Normally
					if (ArcadeLives == 0) {
						FinalScore = Score;
						GameOverPhase = 1;
					}
					break;
				case 1:
					//Pauses Game
					GameOverTimer += Time.deltaTime;
					// Time.deltaTime follows Time.timeScale, so these waits pass faster while the
					// fast-forward runs.
					if (GameOverTimer >= 2.0f) {
						GameOverPhase = 2;
						GameOverTimer = 0;
					}
					break;
				case 2:
					//Stops Music and Displays Game Over Message
					Music.gameObject.SetActive (false);
					GameOverText.SetActive (true);
					FinalScoreDisplay.SetActive (true);
					FinalScoreText.text = "FINAL SCORE: " + FinalScore.ToString();


					GameOverTimer += Time.deltaTime;
					// After the wait, the score is compared with slot 9 of the difficulty's table.
					// Beating it opens name entry; otherwise the title screen loads. Phase 3
					// follows either way, including for a difficulty other than 0 or 1.
					if (GameOverTimer >= 4.0f) {
						//High Score Checker
						Debug.Log ("Relaxed: " + PlayerPrefs.GetInt ("ArcadeRelaxedHighScores9"));
						Debug.Log ("Normal: " + PlayerPrefs.GetInt ("ArcadeNormalHighScores9"));
						Debug.Log ("Final Score: " + FinalScore);

						if (PlayerPrefs.GetInt ("DifficultyLevel") == 0) {
							if (FinalScore > PlayerPrefs.GetInt ("ArcadeRelaxedHighScores9")) {
								HighScoreEntryObj.SetActive (true);
							} else {
								LoadScr.gameObject.SetActive(true);
								LoadScr.LoadScene ("TitleScreen");

							}
						} else if (PlayerPrefs.GetInt ("DifficultyLevel") == 1) {
							if (FinalScore > PlayerPrefs.GetInt ("ArcadeNormalHighScores9")) {
								HighScoreEntryObj.SetActive (true);
							} else {
								LoadScr.gameObject.SetActive(true);
								LoadScr.LoadScene ("TitleScreen");
							}
						}

						GameOverPhase = 3;
					}
					break;
				}

			}
			//END GAME OVER

			if (AutoFastForwardMarker.gameObject.activeSelf == true && AutoFastForwardActive == 0) {
				AutoFastForwardActive = 1;
			}

			if (AutoFastForwardActive == 1) {
				// Runs at 15x while the marker is more than 12 units ahead of the camera. With the
				// marker at x 30, the camera fast-forwards from x 0 and returns to 1x once it
				// reaches x 18.
				if (GameCameraTrans.position.x + 12 < AutoFastForwardMarker.position.x) {
					Time.timeScale = 15.0f;
				} else {
					Time.timeScale = 1.0f;
					AutoFastForwardActive = 2;
				}
			}
		}
	}
}

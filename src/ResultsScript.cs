/*
 * Runs the results screen. Start reads lives lost, highest combo and score from GameMaster, then
 * computes FinalScore as the lives bonus plus the stage score plus the combo times 100. In arcade
 * mode it stores lives and score. In story mode it stores a per-stage high score keyed by
 * difficulty. Update shows the figures; on Fire, story mode moves to the next cutscene and arcade
 * mode opens a menu choosing between the cutscene and the next level. Both loaders advance Stage,
 * save it, start the load and disable this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultsScript : MonoBehaviour
{
	//Parameters
	public int LivesLost;
	public float Percentage;
	public int StageScore;
	public int HighestCombo;
	
	//Bonus values
	private int LivesLostAdditive;
	private float PercentageAdditive;
	private int StageScoreAdditive;
	private int HighestComboAdditive;
	
	//Math-up
	public int FinalScore;
	
	//Displays
	public Text LivesLostDisplay;
	public Text PercentageDisplay;
	public Text StageScoreDisplay;
	public Text HighestComboDisplay;
	public Text FinalScoreDisplay;
	
	public GameMaster thisGameMaster;
	
	public GameObject LoadScreen;
	
	public GameObject NewHighScore;
	
	public PauseScript PauseScr;
	
	//Skip Interlude menu
	public GameObject SkipCutsceneMenu;
	public RectTransform SkipCutsceneSelector;
	public int SkipCutsceneOption;
	
	//Resulting Miracle
	public int Phase;
	public bool ResetVert;
	
	void Start ()
	{
		LivesLost = thisGameMaster.LivesLost;
		HighestCombo = thisGameMaster.HighestCombo;
		
		StageScore = thisGameMaster.Score;
		
		// Lives lost above 8, or negative, match no case and leave the bonus at 0. For example, 1
		// life lost, a score of 12000 and a combo of 15 give 2000 + 12000 + 1500 = 15500.
		switch (LivesLost)
		{
			case 0:
				LivesLostAdditive = 3000;
				break;
			case 1:
				LivesLostAdditive = 2000;
				break;
			case 2:
				LivesLostAdditive = 1000;
				break;
			case 3:
				LivesLostAdditive = 500;
				break;
			case 4:
				LivesLostAdditive = 400;
				break;
			case 5:
				LivesLostAdditive = 300;
				break;
			case 6:
				LivesLostAdditive = 200;
				break;
			case 7:
				LivesLostAdditive = 100;
				break;
			case 8:
				LivesLostAdditive = 50;
				break;
		}
		
		StageScoreAdditive = StageScore;
		
		HighestComboAdditive = HighestCombo * 100;
		
		FinalScore = LivesLostAdditive + StageScoreAdditive + HighestComboAdditive;
		
		if(thisGameMaster.ArcadeMode)
		{
			PlayerPrefs.SetInt ("ArcadeLives", thisGameMaster.ArcadeLives);
			PlayerPrefs.SetInt ("ArcadeScore", Mathf.RoundToInt (FinalScore));
		}
		else
		{
			// A DifficultyLevel of 1 uses the Normal key; any other value uses Relaxed. The
			// comparison is less-than-or-equal, so tying the stored score also shows NewHighScore.
			if(PlayerPrefs.GetInt ("DifficultyLevel") == 1)
			{
				if(PlayerPrefs.GetInt ("StoryModeNormalHighScoresStage" + thisGameMaster.Stage) <= FinalScore)
				{
					PlayerPrefs.SetInt ("StoryModeNormalHighScoresStage" + thisGameMaster.Stage, FinalScore);
					
					NewHighScore.SetActive (true);
				}
			}
			else
			{
				if(PlayerPrefs.GetInt ("StoryModeRelaxedHighScoresStage" + thisGameMaster.Stage) <= FinalScore)
				{
					PlayerPrefs.SetInt ("StoryModeRelaxedHighScoresStage" + thisGameMaster.Stage, FinalScore);
					
					NewHighScore.SetActive (true);
				}
			}
		}
	}
	
	/// <summary>
	/// Shared with LoadNextLevel: Stage is incremented before saving, and disabling the component
	/// stops Update from starting a second load.
	/// </summary>
	void LoadNextCutscene ()
	{
		thisGameMaster.Stage ++;
		PlayerPrefs.SetInt ("Stage", thisGameMaster.Stage);
		
		LoadScreen.SetActive (true);
		
		// After the increment, stages up to 4 go to "InterludeFriends" and later stages to
		// "MimiWaicluseTogether".
		if(thisGameMaster.Stage <= 4)
		{
			LoadScreen.GetComponent <LoadingScreen> ().LoadScene ("InterludeFriends");
		}
		else
		{
			LoadScreen.GetComponent <LoadingScreen> ().LoadScene ("MimiWaicluseTogether");
		}
		
		this.enabled = false;
	}
	
	void LoadNextLevel ()
	{
		thisGameMaster.Stage ++;
		PlayerPrefs.SetInt ("Stage", thisGameMaster.Stage);
		
		LoadScreen.SetActive (true);
		LoadScreen.GetComponent <LoadingScreen> ().LoadScene ("TheReturn");
		
		this.enabled = false;
	}
	
	void Update ()
	{
		// PauseScr has no null check here, so it must be assigned.
		if(!PauseScr.IsPaused)
		{
			switch (Phase)
			{
				case 0:
					// The texts are rebuilt every frame while Phase is 0.
					LivesLostDisplay.text = string.Empty + LivesLost + " +(" + LivesLostAdditive + ")";
					HighestComboDisplay.text = string.Empty + HighestCombo + " +(" + HighestComboAdditive + ")";
					
					StageScoreDisplay.text = string.Empty + StageScore;
					
					FinalScoreDisplay.text = string.Empty + FinalScore;
					
					// Setting Phase to 1 here does not also confirm the menu, because case 1 first
					// runs on the next frame, when GetButtonDown is false for the same press.
					if(Input.GetButtonDown ("Fire"))
					{
						if(thisGameMaster.ArcadeMode)
						{
							Phase = 1;
						}
						else
						{						
							LoadNextCutscene ();
						}
					}
					break;
				case 1:
					SkipCutsceneMenu.SetActive (true);
					
					// ResetVert allows one step per stick push. The stick must return inside the
					// 0.2 dead zone before the next step. The two options wrap: down from 1 goes
					// to 0 and up from 0 goes to 1.
					if(Input.GetAxis ("Vertical") < -0.2f)
					{
						if(!ResetVert)
						{
							ResetVert = true;
							
							SkipCutsceneOption ++;
							
							if(SkipCutsceneOption > 1)
							{
								SkipCutsceneOption = 0;
							}
						}
					}
					else if(Input.GetAxis ("Vertical") > 0.2f)
					{
						if(!ResetVert)
						{
							ResetVert = true;
							
							SkipCutsceneOption --;
							
							if(SkipCutsceneOption < 0)
							{
								SkipCutsceneOption = 1;
							}
						}
					}
					else
					{
						ResetVert = false;
					}
					
					switch (SkipCutsceneOption)
					{
						// Option 0 ("No") plays the cutscene; option 1 ("YEs") skips straight to
						// the next level.
						case 0://No
							SkipCutsceneSelector.localPosition = new Vector3 (SkipCutsceneSelector.localPosition.x, 4.28f, SkipCutsceneSelector.localPosition.z);
							
							if(Input.GetButtonDown ("Fire"))
							{
								LoadNextCutscene ();
							}
							break;
						case 1://YEs
							SkipCutsceneSelector.localPosition = new Vector3 (SkipCutsceneSelector.localPosition.x, -4.28f, SkipCutsceneSelector.localPosition.z);
							
							if(Input.GetButtonDown ("Fire"))
							{
								LoadNextLevel ();
							}
							break;
					}
					
					break;
			}
		}
	}
}

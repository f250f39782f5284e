/*
 * Decides after an arcade run whether to open high-score entry. The stored ArcadeScore must beat
 * the stored ninth-place score for the current difficulty, 0 or 1. Otherwise, the loading screen
 * is activated and sent to the title screen.
 */
using UnityEngine;

public class EnableObjectOnCue : MonoBehaviour {
    public GameObject HighScoreEntryObj;
    public LoadingScreen LoadScr;

    public void CallForHighScoreEntry(int Score)
    {
        if (PlayerPrefs.GetInt("DifficultyLevel") == 0)
        {
            // The score must be strictly greater, so a tie with ninth place goes to the title
            // screen.
            if (PlayerPrefs.GetInt("ArcadeScore") > PlayerPrefs.GetInt("ArcadeRelaxedHighScores9"))
            {
                HighScoreEntryObj.SetActive(true);
            }
            else
            {
                LoadScr.gameObject.SetActive(true);
                LoadScr.LoadScene("TitleScreen");
            }
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 1)
        {
            if (PlayerPrefs.GetInt("ArcadeScore") > PlayerPrefs.GetInt("ArcadeNormalHighScores9"))
            {
                HighScoreEntryObj.SetActive(true);
            }
            else
            {
                LoadScr.gameObject.SetActive(true);
                LoadScr.LoadScene("TitleScreen");
            }
        }
    }
}

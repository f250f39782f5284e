/*
 * Runs a chapter splash on a one-second tick count. At tick 0 the image brightens from black, at
 * ticks 1 and 2 it holds, and at tick 3 it fades out. At tick 4 the timer freezes, the image
 * hides, and the player and background animator are enabled. GameOver sets Timer to 5, which
 * restarts ticking from 5; at tick 10 the title screen loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour
{
	public Image ChapterScreen;
	public Image ThanksForPlaying;
	private float Timer;
	private int TimerTick;
	
	private float FaderAmount;
	
	public CameraScriptPlay thisPlayer;
	public Animator BackgroundPlayer;
	
	private bool initialPlay;

	void Start ()
	{
		thisPlayer.enabled = false;
		BackgroundPlayer.enabled = false;
		
		ChapterScreen.color = new Color (0f, 0f, 0f, 1f);
	}

	void Update ()
	{
		// At tick 4 Timer stops, so the splash waits there. When GameOver sets Timer to 5, the
		// next frame still sees it at 1 or more and moves to tick 5. Because Timer then resets to
		// 0, only one tick is added, and "TitleScreen" loads about 5 seconds later.
		if(TimerTick != 4)
		{
			Timer += Time.deltaTime;
		}
		
		if(Timer >= 1f)
		{
			TimerTick ++;
			Timer = 0f;
		}
		
		switch (TimerTick)
		{
			case 0://Fade burr in
				ChapterScreen.color = new Color (FaderAmount, FaderAmount, FaderAmount, 1f);
				FaderAmount += Time.deltaTime;
				break;
			case 3://Fade her out
				// FaderAmount is about 1 after tick 0's second of brightening, so here it serves
				// as a falling alpha.
				ChapterScreen.color = new Color (1, 1, 1, FaderAmount);
				FaderAmount -= Time.deltaTime;
				break;
			case 4://Play time mama
				ChapterScreen.enabled = false;
				
				if(BackgroundPlayer != null)
				{
					BackgroundPlayer.enabled = true;
				}
				
				if(!initialPlay)
				{
					thisPlayer.enabled = true;
					initialPlay = true;
				}
				break;
			case 10:
				SceneManager.LoadScene ("TitleScreen");
				break;
		}
	}
	
	public void GameOver ()
	{
		ThanksForPlaying.enabled = true;
		Timer = 5;
		
		Debug.Log ("Success?");
	}
}

using UnityEngine;

/// <summary>
/// Pauses and resumes the game with the Start button. While paused the time scale is 0 and the
/// audio listener is paused; resuming puts back the time scale that was in force before.
/// </summary>
public class PauseScript : MonoBehaviour
{
	public bool IsPaused;
	private float TimeScaleBeforePause = 1f;

	void Update ()
	{
		if(Input.GetButtonDown ("Start"))
		{
			if(!IsPaused)
			{
				TimeScaleBeforePause = Time.timeScale;
				Time.timeScale = 0f;
				AudioListener.pause = true;
				IsPaused = true;
			}
			else
			{
				Time.timeScale = TimeScaleBeforePause;
				AudioListener.pause = false;
				IsPaused = false;
			}
		}
	}
}

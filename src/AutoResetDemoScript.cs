/*
 * Returns an idle demo to the title screen after 30 seconds without input. Any button, any stick
 * movement beyond 0.1 or any key press refills the timer to 30. In the last 5.1 seconds a fade-out
 * object is shown, and input during that window cancels the fade. When the timer runs out, the
 * loading screen is enabled and asked to load TitleScreen.
 */
using UnityEngine;

public class AutoResetDemoScript : MonoBehaviour {

    public int Phase = 0;
    public GameObject FaderOut;
    public LoadingScreen LoadScr;
    public float Timer = 30f;

    // Use this for initialization
    void Start () {
	
	}

    private void ResetTheClock()
    {
        Timer = 30;
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetButton("Fire"))
        {
            ResetTheClock();
        }
        if (Input.GetButton("Slow"))
        {
            ResetTheClock();
        }
        if (Input.GetButton("Jump"))
        {
            ResetTheClock();
        }
        if (Input.GetButton("Grab"))
        {
            ResetTheClock();
        }
        if (Input.GetButton("Start"))
        {
            ResetTheClock();
        }
        if (Input.GetAxis("Horizontal") > 0.1f || Input.GetAxis("Horizontal") < -0.1f)
        {
            ResetTheClock();
        }
        if (Input.GetAxis("Vertical") > 0.1f || Input.GetAxis("Vertical") < -0.1f)
        {
            ResetTheClock();
        }
        if (Input.anyKey)
        {
            ResetTheClock();
        }

        // Input is checked first, so a refill in this frame already steers the phase; phase 2 has
        // no input check, so this code never leaves it.
        switch (Phase)
        {
            case 0:
                FaderOut.SetActive(false);
                Timer -= Time.deltaTime;
                if (Timer <= 5.1f)
                {
                    Phase = 1;
                }
                break;
            case 1:
                FaderOut.SetActive(true);
                Timer -= Time.deltaTime;
                if (Timer <= 0)
                {
                    Phase = 2;
                }
                // A refill to 30 lands here and returns to phase 0, which hides the fade on the
                // next frame.
                if (Timer > 5.1f)
                {
                    Phase = 0;
                }
                break;
            case 2:
                LoadScr.gameObject.SetActive(true);
                LoadScr.LoadScene("TitleScreen");
                break;
        }

	}



}

/*
 * Runs the title screen. On the first boot, when the stored InitialBoot is 0, it hides the menu
 * objects and records that boot has happened. On later boots it shows the menu and hides the title
 * screen at once. Update fades the overlay from opaque to clear, waits for any key, then reveals
 * the menu, plays a click and hides the title screen.
 */
using UnityEngine;

public class PressAnyButtonToStart : MonoBehaviour
{
	public int TitlePhase;
	public MeshRenderer Fader;
	public float FaderColor = 1f;
	
	public GameObject[] TitleMenuObj;
	public GameObject TitleScreenObj;
	
	public int InitialBoot;
	public AudioSource ClickNoise;
	
	void Start ()
	{
		InitialBoot = PlayerPrefs.GetInt ("InitialBoot");
		
		// Any stored value other than 0 or 1 leaves the objects as they are.
		switch (InitialBoot)
		{
			case 0:
				for (int i = 0; i < TitleMenuObj.Length; i++)
				{
					TitleMenuObj[i].SetActive (false);
				}
				
				PlayerPrefs.SetInt ("InitialBoot", 1);
				break;
			case 1:
				for (int i = 0; i < TitleMenuObj.Length; i++)
				{
					TitleMenuObj[i].SetActive (true);
				}
				
				TitleScreenObj.SetActive (false);
				break;
		}
		
		FaderColor = 1f;
	}

	void Update ()
	{
		switch (TitlePhase)
		{
			case 0://Fade in
				// At 1.2 per second the fade from alpha 1 takes about 0.83 seconds. Any key jumps
				// straight to 0.
				FaderColor -= Time.deltaTime * 1.2f;
				Fader.material.color = new Color (1f, 1f, 1f, FaderColor);
				
				if (Input.anyKeyDown)
				{
					FaderColor = 0f;
				}
				
				if(FaderColor <= 0f)
				{
					Fader.material.color = new Color (1f, 1f, 1f, 0f);
					TitlePhase = 1;
				}
				
				break;
			case 1://Idling
				if (Input.anyKeyDown)
				{
					TitlePhase = 2;
				}
				break;
			// TitlePhase is never changed after this, so these steps repeat on every frame in
			// which this component still updates.
			case 2://Pressed
				for (int i = 0; i < TitleMenuObj.Length; i++)
				{
					TitleMenuObj[i].SetActive (true);
				}
				
				ClickNoise.Play ();
				TitleScreenObj.SetActive (false);
				break;
		}
	}
}

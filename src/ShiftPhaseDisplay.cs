/*
 * Shows a phase-shift message once this object is within 12 units of the camera's x position, then
 * hides the message and destroys itself. It needs an object named "Game Camera".
 */
using UnityEngine;

public class ShiftPhaseDisplay : MonoBehaviour
{
	public GameObject PhaseShiftDisplay;
	
	public int PhaseDisplayPhase;
	
	private Transform thisTrans;
	
	private Transform CameraTrans;
	
	private float Timer;
	
	public bool LongerMessage = false;
	
	void Start ()
	{
		thisTrans = this.gameObject.transform;
		
		CameraTrans = GameObject.Find ("Game Camera").transform;
	}

	void Update ()
	{
		switch (PhaseDisplayPhase)
		{
			case 0://Wait for the right time in the dialogue!
				// Triggers when this object's x is at or left of the camera x plus 12, for example
				// at 22 or less with the camera at 10.
				if(thisTrans.position.x <= 12 + CameraTrans.position.x)
				{
					PhaseDisplayPhase = 1;
					PhaseShiftDisplay.SetActive (true);
				}
				break;
			case 1://Remain visible until you wanna turn her off
				Timer += Time.deltaTime;
				
				// The message lasts just over 2 seconds, or just over 5 when LongerMessage is set.
				if(Timer > 2)
				{
					if(LongerMessage)
					{
						if(Timer > 5)
						{
							PhaseShiftDisplay.SetActive (false);
							
							Destroy (this.gameObject);
						}
					}
					else
					{
						PhaseShiftDisplay.SetActive (false);
						
						Destroy (this.gameObject);
					}
				}
				break;
		}
	}
}

/*
 * Hands one line of dialogue to DialogueManager when this marker comes within 12 units to the
 * right of the camera. Phase 0 stops the manager's animation and camera scroll on the trigger. In
 * the same step, the lower check sends the data and re-enables the camera, so only the animation
 * stays stopped. In phase 1, a Fire press re-enables the animation. SentData keeps SendData to a
 * single call.
 */
using UnityEngine;

public class DialogueKeyframe : MonoBehaviour {
    Transform thisTrans;
    bool SentData;
    public string Dialogue;
    public DialogueManager thisManager;
    public Speaker thisSpeaker;
    public GameplayMode thisGameplayMode;
    public float Duration = 5f;
    Transform CameraTrans;
    int DialogueClickPhase;

	// Use this for initialization
	void Start () {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
	}
	
	void FixedUpdate () {
        switch (DialogueClickPhase)
        {
            case 0:
                if (thisTrans.position.x <= 12f + CameraTrans.position.x)
                {
                    DialogueClickPhase = 1;
                    // Stop Animations
                    thisManager.CurrentAnimation.enabled = false;
                    thisManager.GameCamScript.enabled = false;
                }
                break;
            case 1:
                // Wait Until click before continuing
                if (Input.GetButtonDown("Fire"))
                {
                    if (!SentData)
                    {
                        SendData();
                        thisManager.GameCamScript.enabled = true;
                    }
                    thisManager.CurrentAnimation.enabled = true;
                }
                break;
        }
        if (thisTrans.position.x <= 12f + CameraTrans.position.x && !SentData)
        {
            SendData();
            thisManager.GameCamScript.enabled = true;
        }
	}

    void SendData()
    {
        thisManager.CurrentDialogue = Dialogue;
        // Montoclese and Thanatos have no case, so for them CurrentSpeaker keeps its previous
        // value.
        switch (thisSpeaker)
        {
            case Speaker.Roy:
                thisManager.CurrentSpeaker = DialogueManager.Speaker.Roy;
                break;
            case Speaker.Xarvindo:
                thisManager.CurrentSpeaker = DialogueManager.Speaker.Xarvindo;
                break;
            case Speaker.Waicluse:
                thisManager.CurrentSpeaker = DialogueManager.Speaker.Waicluse;
                break;
        }
        // Duration becomes the manager's countdown, which keeps the box open for that many
        // seconds.
        thisManager.DialogueTimer = Duration;
        SentData = true;
    }

    public enum Speaker
    {
        Roy, Montoclese, Xarvindo, Waicluse, Thanatos
    }

    public enum GameplayMode
    {
        Start, Stop, Continue
    }
}

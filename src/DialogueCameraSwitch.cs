/*
 * Shows the one camera angle mapped to the current dialogue line and switches off all the others.
 * AngleForCurrentDialogue maps the dialogue's progress index to an index into CameraAngles.
 */
using UnityEngine;

public class DialogueCameraSwitch : MonoBehaviour {
    public GameObject[] CameraAngles;
    public int[] AngleForCurrentDialogue;
    public NewDialogueKeyframe thisDialogueScript;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        for (int i = 0; i < CameraAngles.Length; i++)
        {
            // Once progress runs past the end of the mapping, nothing is changed, so the last
            // chosen angle stays active.
            if (thisDialogueScript.DialogueProgress < AngleForCurrentDialogue.Length)
            {
                if (AngleForCurrentDialogue[thisDialogueScript.DialogueProgress] == i)
                {
                    CameraAngles[i].SetActive(true);
                }
                else
                {
                    CameraAngles[i].SetActive(false);
                }   
            }
        }
	}
}

/*
 * Shows the current line while DialogueTimer is positive and counts the timer down each frame.
 * Other scripts start a line by writing CurrentDialogue, CurrentSpeaker and DialogueTimer. The box
 * eases open vertically and picks its portrait by speaker. Once the timer runs out, the text is
 * cleared and the box eases shut.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour {
    public Speaker CurrentSpeaker;
    public GameplayMode CurrentGameplayMode;
    public string CurrentDialogue;
    public Text DialogueText;
    public Image DialogueImage;
    public Sprite[] DialogueImages;
    public Image DialogueBox;
    public float DialogueTimer;
    public Animator CurrentAnimation;
    public CameraScriptPlay GameCamScript;
    public GameObject BackgroundCamera;
    private Vector3 eulerAngleSave;
    public int DialogueScreenPhase;
    bool DialogueCameraEaseDirection;
    float DialogueCameraEaseSpeed;

    [System.Serializable]
    public enum Speaker
    {
        Roy, Montoclese, Xarvindo, Waicluse, Thanatos
    }

    [System.Serializable]
    public enum GameplayMode
    {
        Start, Stop, Continue
    }

	// Use this for initialization
	void Start () {
        // The box starts at zero height, so the first line grows it in from nothing.
        DialogueBox.transform.localScale = new Vector3(DialogueBox.transform.localScale.x, 0f, DialogueBox.transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
        if (DialogueTimer > 0)
        {
            // Easing at rate 7 closes about 7 × deltaTime of the gap each frame, roughly 12% at 60
            // fps, so the box is most of the way open within half a second.
            DialogueBox.transform.localScale = new Vector3(DialogueBox.transform.localScale.x, Mathf.Lerp(DialogueBox.transform.localScale.y, 1f, Time.deltaTime * 7f), DialogueBox.transform.localScale.z);
            DialogueTimer -= Time.deltaTime;
            DialogueText.text = CurrentDialogue;
            // DialogueImages needs at least four entries, and index 1 is never read here.
            // Montoclese and Thanatos keep the previous portrait.
            switch (CurrentSpeaker)
            {
                case Speaker.Roy:
                    DialogueImage.sprite = DialogueImages[0];
                    break;
                case Speaker.Xarvindo:
                    DialogueImage.sprite = DialogueImages[2];
                    break;
                case Speaker.Waicluse:
                    DialogueImage.sprite = DialogueImages[3];
                    break;
            }
        }
        else
        {
            DialogueText.text = string.Empty;
            DialogueBox.transform.localScale = new Vector3(DialogueBox.transform.localScale.x, Mathf.Lerp(DialogueBox.transform.localScale.y, 0f, Time.deltaTime * 7f), DialogueBox.transform.localScale.z);
        }
	}
}

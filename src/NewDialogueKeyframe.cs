using UnityEngine;

/// <summary>
/// A dialogue of several lines. While enabled it shows line DialogueProgress through its
/// DialogueManager and keeps the player, when there is one, from shooting; Fire moves on to the
/// next line. After the last line it lets the box close, gives the player its fire back and
/// disables itself, or destroys its object when DestroyWhenDone is set.
/// </summary>
public class NewDialogueKeyframe : MonoBehaviour
{
	[System.Serializable]
	public class DialogueLine
	{
		public string Text;
		public DialogueManager.Speaker Speaker;
	}

	public DialogueLine[] Lines;
	public int DialogueProgress;
	public DialogueManager thisManager;
	public PlayerScript thisPlayer;
	public bool DestroyWhenDone;

	void Update ()
	{
		if(DialogueProgress < Lines.Length)
		{
			thisManager.CurrentDialogue = Lines[DialogueProgress].Text;
			thisManager.CurrentSpeaker = Lines[DialogueProgress].Speaker;
			// Kept above 0 so the box stays open until the last line is read.
			thisManager.DialogueTimer = 0.5f;
			
			if(thisPlayer != null)
			{
				thisPlayer.FireAllowed = false;
			}
			
			if(Input.GetButtonDown ("Fire"))
			{
				DialogueProgress++;
			}
		}
		else
		{
			thisManager.DialogueTimer = 0f;
			
			if(thisPlayer != null)
			{
				thisPlayer.FireAllowed = true;
			}
			
			if(DestroyWhenDone)
			{
				Destroy (this.gameObject);
			}
			else
			{
				this.enabled = false;
			}
		}
	}
}

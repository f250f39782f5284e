using UnityEngine;

/// <summary>
/// Newest lines are put at the front, split by a blank line. The log persists only when
/// SaveDialogueLog is called.
/// </summary>
public class DialogueLog : MonoBehaviour {
    // Might as well make it really easy to store and add to the dialogue with this really easy to use C# script
    public string Log;

	// Use this for initialization
	void Start () {
        // A missing key returns an empty string, so Insert works on first run.
        Log = PlayerPrefs.GetString("SavedDialogueLog");
	}
	

    public void AddLine(string LineToAdd)
    {
        // Make Space
        Log = Log.Insert(0, LineToAdd + "\n\n");
    }

    public void SaveDialogueLog()
    {
        PlayerPrefs.SetString("SavedDialogueLog", Log);
    }
}

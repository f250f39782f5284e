/*
 * Resets the saved stage to 0 and loads the title screen.
 */
using UnityEngine;

public class InitializeGame : MonoBehaviour {

	public LoadingScreen LoadScript;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Stage", 0);
		LoadScript.LoadScene ("TitleScreen");
	}

}

/*
 * Disables the intro audio, shows the loading screen, loads TheReturn, then destroys itself.
 */
using UnityEngine;

public class LoadMainGameFromIntro : MonoBehaviour {

	public AudioSource gameAudio;
	public GameObject LoadScreen;

	// Use this for initialization
	void Start () {
	}

	void LoadMainGame(){
		gameAudio.enabled = false;
		LoadScreen.SetActive (true);
		LoadScreen.GetComponent<LoadingScreen>().LoadScene("TheReturn");
		Destroy (this.gameObject);
	}
}

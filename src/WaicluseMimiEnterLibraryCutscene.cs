/*
 * Holds public hooks for the library entrance cutscene: it starts with the library shown and
 * Atherus hidden, can silence or restore the clock and wind audio, and swaps the library for
 * Atherus.
 */
using UnityEngine;

public class WaicluseMimiEnterLibraryCutscene : MonoBehaviour {

    public GameObject Library;
    public AudioSource ClockAudio;
    public AudioSource LibraryWindAudio;
    public GameObject RoyXAudio;
    public GameObject Atherus;

	// Use this for initialization
	void Start () {

        Library.SetActive(true);
        Atherus.SetActive(false);

	}

    public void LibraryAudioCutOut()
    {
        ClockAudio.volume = 0f;
        LibraryWindAudio.volume = 0f;
    }

    public void LibraryAudioBringBack()
    {
        ClockAudio.volume = 1f;
        LibraryWindAudio.volume = 1f;
    }

    public void AtherusCut()
    {
        Library.SetActive(false);
        Atherus.SetActive(true);
    }
}

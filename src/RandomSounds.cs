using UnityEngine;

public class RandomSounds : MonoBehaviour {



	public float ClickTimer;
	public AudioSource ClickAudioSource;


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// click sound
		if (ClickTimer > 0f) {
			ClickTimer -= Time.deltaTime;
		} 
		else {
			ClickAudioSource.volume = 0.5f;
			// Waits one to three seconds before the next click.
			ClickTimer = Random.Range (1f, 3f);
		}

		if (ClickAudioSource.volume > 0f) {
			// Fades 1.5 per second, so a 0.5 start reaches zero in about a third of a second.
			ClickAudioSource.volume -= Time.deltaTime * 1.5f;
		}
	}
}

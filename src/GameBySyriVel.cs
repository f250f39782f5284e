using UnityEngine;

public class GameBySyriVel : MonoBehaviour {

	public LoadingScreen LoadScript;

	public GameObject Credits;

	public GameObject []ObjectsToDisable;

	public float TimerUntilLoad = 5.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		TimerUntilLoad -= Time.deltaTime;

		// Keeps running after the timer expires, re-enabling the credits and re-disabling the
		// objects every frame.
		if (TimerUntilLoad <= 0.0f) {

			Credits.SetActive (true);

			for (int i = 0; i < ObjectsToDisable.Length; i++) {
				ObjectsToDisable [i].SetActive (false);
			}
		}
	}
}

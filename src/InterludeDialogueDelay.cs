using UnityEngine;

/// <summary>
/// Shows the dialogue and its camera after Timer seconds, then removes itself.
/// </summary>
public class InterludeDialogueDelay : MonoBehaviour {

	public GameObject DialogueHolder;
	public GameObject DialogueCamera;
	public float Timer = 1.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		Timer -= Time.deltaTime;

		if (Timer <= 0) {
			DialogueHolder.SetActive (true);
			DialogueCamera.SetActive (true);
			Destroy (this.gameObject);
		}
	}
}

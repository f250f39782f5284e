using UnityEngine;

/// <summary>
/// Keeps one interlude scene, picked by the saved stage plus Offset, when SaveSceneOverride is set.
/// Otherwise it keeps whichever scenes are already active.
/// </summary>
public class InterludeGirlsManager : MonoBehaviour {

	public int Scene = 0;
	public GameObject[] Scenes;

	public bool SaveSceneOverride;

	public int Offset; //Stage, starts at 0

	// Use this for initialization
	void Start () {

		// Example: Stage 2 with Offset 1 keeps Scenes[3].
		Scene = PlayerPrefs.GetInt ("Stage") + Offset;

		if (SaveSceneOverride == true) {
			//active a specific stage

			for (int i = 0; i < Scenes.Length; i++) {
				if (i == Scene) {
					Scenes [i].SetActive (true);
				} else {
					Destroy (Scenes [i]);
				}
			}

		} else {
			//Normal In Game Code

			for (int i = 0; i < Scenes.Length; i++) {
				//If stage is not enabled
				if (Scenes [i].activeSelf == false) {
					//Delete it from memory
					Destroy (Scenes [i]);
				}
			}
		}

	}
		

	// Update is called once per frame
	void Update () {
		
	}
}

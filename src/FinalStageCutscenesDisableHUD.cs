/*
 * Polls two watched objects each frame. Once the first is active it hides every HUD object, and
 * once the second is active it reshows them only in arcade mode; either case destroys this object.
 */
using UnityEngine;

public class FinalStageCutscenesDisableHUD : MonoBehaviour {
	public GameObject[] ObjectsInHUD;
	public GameObject WaitForThisObjectToDisable;
	public GameObject WaitForThisObjectToEnable;

	public GameMaster GameMasterScr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (WaitForThisObjectToDisable.activeSelf) {
			for (int i = 0; i < ObjectsInHUD.Length; i++) {
				ObjectsInHUD [i].SetActive (false);
			}

			Destroy (this.gameObject);
		}

		if (WaitForThisObjectToEnable.activeSelf) {

			if (!GameMasterScr.ArcadeMode) {
			Destroy (this.gameObject);
			} else {
			for (int i = 0; i < ObjectsInHUD.Length; i++) {
				ObjectsInHUD [i].SetActive (true);
			}
			}

			Destroy (this.gameObject);
		}
	}
}

/*
 * Activates the boss-appearance cutscene object the first time the camera's x comes within 12
 * units of this object, then destroys itself so it fires only once.
 */
using UnityEngine;

public class ThanatosAppearScript : MonoBehaviour {

    Transform thisTrans;
    Transform CameraTrans;
    public GameObject ThanatosAppearCutscene;

	// Use this for initialization
	void Start () {

        thisTrans = this.gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;

	}
	
	// Update is called once per frame
	void Update () {

        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            ThanatosAppearCutscene.SetActive(true);

            Destroy(this.gameObject);
        }
	}
}

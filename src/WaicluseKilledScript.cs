/*
 * One-shot trigger that activates its cutscene object once the camera's x comes within 12 units of
 * this object, then destroys itself.
 */
using UnityEngine;

public class WaicluseKilledScript : MonoBehaviour {

    Transform thisTrans;
    Transform CameraTrans;
    public GameObject Cutscene;

	// Use this for initialization
	void Start () {

        thisTrans = this.gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;

	}
	
	// Update is called once per frame
	void Update () {

        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            Cutscene.SetActive(true);

            Destroy(this.gameObject);
        }
	}
}

/*
 * One-shot trigger: once the camera's x comes within 12 units of this object, it sets the tilted
 * camera manager's target angle and destroys itself so it fires only once.
 */
using UnityEngine;

public class SwitchCameraAngle : MonoBehaviour {

    public TiltedCameraManager camManager;
    public int AngleToChangeTo;
    Transform thisTrans;
    Transform CameraTrans;

	// Use this for initialization
	void Start () {

        thisTrans = this.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;

	}
	
	// Update is called once per frame
	void Update () {

		if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            camManager.CurrentAngle = AngleToChangeTo;
            Destroy(gameObject);
        }
        
	}
}

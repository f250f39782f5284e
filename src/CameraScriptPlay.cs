/*
 * Scrolls its own object to the right at five units per second, leaving y and z untouched. Inside
 * FixedUpdate, Time.deltaTime reads the fixed step.
 */
using UnityEngine;

public class CameraScriptPlay : MonoBehaviour {
    Transform thisTrans;

	// Use this for initialization
	void Start () {
        thisTrans = gameObject.transform;
	}
	
	void FixedUpdate () {
        thisTrans.position = new Vector3(thisTrans.position.x + (Time.deltaTime * 5f), thisTrans.position.y, thisTrans.position.z);
	}
}

/*
 * Pins the assigned player object to the world origin every frame, overriding any other movement.
 */
using UnityEngine;

public class ThisScriptIsForAJoke : MonoBehaviour {

    public GameObject PlayerObject;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        PlayerObject.transform.position = new Vector3(0, 0, 0);

	}
}

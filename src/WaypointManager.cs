/*
 * Holds no fields, and its Start and Update are empty.
 */
using UnityEngine;

public class WaypointManager : MonoBehaviour {
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

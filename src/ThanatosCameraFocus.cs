/*
 * Turns this object every frame so its forward axis points at the Thanatos transform.
 */
using UnityEngine;

public class ThanatosCameraFocus : MonoBehaviour {

    Transform thisTrans;
    public Transform Thanatos;
	void Start () {

        thisTrans = this.transform;

	}
	
	// Update is called once per frame
	void Update () {

        thisTrans.LookAt(Thanatos);

	}
}

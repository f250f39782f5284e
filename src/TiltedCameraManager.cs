/*
 * Eases this camera rig toward the position and rotation of the entry at CurrentAngle, which
 * trigger objects change; CurrentAngle must stay a valid index into Angles.
 */
using UnityEngine;

public class TiltedCameraManager : MonoBehaviour {

    public Camera regularCam;
    public Transform[] Angles;
    public int CurrentAngle;
    public Transform Player;
    Transform thisTrans;


	// Use this for initialization
	void Start ()
    {
        thisTrans = this.transform;
	}
	
	// Update is called once per frame
	void Update () {

        thisTrans.position = Vector3.Lerp(thisTrans.position, Angles[CurrentAngle].position, Time.deltaTime * 2f);
        thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, Angles[CurrentAngle].rotation, Time.deltaTime * 2f);
	}
}

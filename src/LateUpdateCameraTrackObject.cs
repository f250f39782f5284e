using UnityEngine;

/// <summary>
/// Aims the camera in LateUpdate so it uses the target's position after this frame's movement.
/// </summary>
public class LateUpdateCameraTrackObject : MonoBehaviour {

	public Transform camTrans, targetTrans;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void LateUpdate () {

		camTrans.LookAt(targetTrans);
	}
}

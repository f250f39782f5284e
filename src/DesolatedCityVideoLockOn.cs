using UnityEngine;

/// <summary>
/// Snaps to the target's pose once at Start and then follows it as a child.
/// </summary>
public class DesolatedCityVideoLockOn : MonoBehaviour {
    public Transform thisTrans;
    public Transform targetTrans;
	// Use this for initialization
	void Start () {
        thisTrans.position = targetTrans.position;
        thisTrans.rotation = targetTrans.rotation;
        // Tether To Game Object
        thisTrans.parent = targetTrans;
	}
}

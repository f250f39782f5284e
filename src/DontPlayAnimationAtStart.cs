using UnityEngine;

/// <summary>
/// Freezes this object's Animator at Start; another script must set the speed back.
/// </summary>
public class DontPlayAnimationAtStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
        GetComponent<Animator>().speed = 0f;
	}
}

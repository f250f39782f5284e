/*
 * Shakes an object randomly each frame. LateUpdate saves the true position and adds an offset
 * within ±JitterIntensity on each axis, and the next Update restores it so offsets never
 * accumulate.
 */
using UnityEngine;

public class LateUpdateJitter : MonoBehaviour {

	public Vector3 JitterIntensity;

	private Transform thisTrans;
	private Vector3 PrePosition;

	// Use this for initialization
	void Start () {
		thisTrans = this.transform;
		PrePosition = thisTrans.position;
	}

	// Update is called once per frame
	void Update () {
		thisTrans.position = PrePosition;
	}

	void LateUpdate(){
		PrePosition = thisTrans.position;
		thisTrans.position = new Vector3 (thisTrans.position.x + Random.Range (-JitterIntensity.x, JitterIntensity.x), thisTrans.position.y + Random.Range (-JitterIntensity.y, JitterIntensity.y), thisTrans.position.z + Random.Range (-JitterIntensity.z, JitterIntensity.z));
	}
}

/*
 * Rotates this object by AddRotation degrees per second, scaled by frame time. Start overwrites
 * any inspector value of thisObject with this object's own transform.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
	public Vector3 AddRotation;
	
	public Transform thisObject;

	void Start ()
	{
		thisObject = this.gameObject.transform;
	}

	void Update ()
	{
		thisObject.eulerAngles += AddRotation * Time.deltaTime;
	}
}

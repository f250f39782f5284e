/*
 * Only adds elapsed seconds to the public BulletTimer every frame.
 */
using UnityEngine;

public class StationaryBulletSpray : MonoBehaviour
{
	public float BulletTimer;

	void Start ()
	{
		
	}

	void Update ()
	{
		BulletTimer += Time.deltaTime;
	}
}

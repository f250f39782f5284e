/*
 * Shows the clouds at start and hides them once SecondScene is active. If SecondScene is
 * unassigned, the clouds stay.
 */
using UnityEngine;

public class Stage01Manager : MonoBehaviour
{
	public GameObject Clouds;
	public GameObject SecondScene;

	void Start ()
	{
		Clouds.SetActive (true);
	}

	void Update ()
	{
		if(SecondScene != null)
		{
			if(SecondScene.activeSelf)
			{
				Clouds.SetActive (false);
			}
		}
	}
}

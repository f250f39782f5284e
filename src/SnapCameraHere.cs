/*
 * On Start it destroys enemy and enemy-bullet children of "Game Camera", snaps the background
 * camera to SnapToTrans, and disables that camera's animator so nothing moves it. Update enables
 * AYA once dialogue progress reaches 5 or more.
 */
using UnityEngine;

public class SnapCameraHere : MonoBehaviour
{
	public Transform SnapToTrans;
	public Transform BackgroundCamTrans;
	public Animator BackgroundCamAnim;
	
	private Transform GameCamera;
	
	public GameObject AYA;
	
	public NewDialogueKeyframe thisDialogue;

	void Start ()
	{
		GameCamera = GameObject.Find ("Game Camera").transform;
		
		// Only direct children of the camera are checked. Deeper descendants tagged Enemy or
		// EnemyBullet are not destroyed.
		foreach (Transform child in GameCamera)
		{
			if(child.CompareTag ("Enemy"))
			{
				Destroy (child.gameObject);
			}
			if(child.CompareTag ("EnemyBullet"))
			{
				Destroy (child.gameObject);
			}
		}
		
		BackgroundCamTrans.position = SnapToTrans.position;
		BackgroundCamTrans.rotation = SnapToTrans.rotation;
		
		BackgroundCamAnim.enabled = false;
	}

	void Update ()
	{
		if(thisDialogue.DialogueProgress >= 5)
		{
			AYA.SetActive (true);
		}
	}
}

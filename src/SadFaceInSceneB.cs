/*
 * Polls the dialogue every frame and assigns the sad face material while DialogueProgress equals
 * exactly 12.
 */
using UnityEngine;

public class SadFaceInSceneB : MonoBehaviour
{
	public Renderer InterludeGirlA;
	public Material SadGirlFace;
	
	public NewDialogueKeyframe thisDialogue;

	void Start ()
	{
		
	}

	void Update ()
	{
		if(thisDialogue.DialogueProgress == 12)
		{
			InterludeGirlA.material = SadGirlFace;
		}
	}
}

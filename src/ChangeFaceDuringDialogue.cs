using UnityEngine;

/// <summary>
/// Swaps one renderer's material when the watched dialogue reaches a given progress index, then
/// removes itself so the swap happens only once.
/// </summary>
public class ChangeFaceDuringDialogue : MonoBehaviour {
    public Renderer FaceToChange;
    public Material FaceToReplaceWith;
    public NewDialogueKeyframe thisDialogue;
    public int PointToChangeAt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Uses an exact equality check, so if progress skips past PointToChangeAt the face never
	    // changes.
	    if (thisDialogue.DialogueProgress == PointToChangeAt)
        {
            FaceToChange.material = FaceToReplaceWith;
            // Destroys only this component, not the GameObject, which stops it checking every
            // frame.
            Destroy(this);
        }
	}
}

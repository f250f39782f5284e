/*
 * Eases a boss between three fixed points according to its mode: Initial moves it to
 * TransformPoints[0], Active to [1] and Exit to [2], so the array needs at least three entries. In
 * the first two modes LockToCameraX also pins the parent's x at the camera's x plus XOffset; Exit
 * drops that lock.
 */
using UnityEngine;

public class BossDialogueAnimationManager : MonoBehaviour
{
    public AnimationMode CurrentMode;
    public GameObject[] TransformPoints;
    public GameObject BossObject;
    public float Speed;
    public bool LockToCameraX;
    public float XOffset;
    public Transform CameraObj;
    public Transform ParentObj;
    public enum AnimationMode
    {
        Initial,
        Active,
        Exit
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    switch (CurrentMode)
	    {
	        case AnimationMode.Initial:
	            // Lerping by deltaTime × Speed closes a fixed fraction of the remaining gap each
	            // frame, so the boss eases in rather than arriving exactly; e.g. Speed 3 at 60 fps
	            // closes 5% per frame.
	            BossObject.transform.position = Vector3.Lerp(BossObject.transform.position,
	                TransformPoints[0].transform.position, Time.deltaTime * Speed);
	            if (LockToCameraX)
	            {
	                ParentObj.position = new Vector3(CameraObj.position.x + XOffset, ParentObj.position.y, ParentObj.position.z);
	            }
                break;
            case AnimationMode.Active:
                BossObject.transform.position = Vector3.Lerp(BossObject.transform.position,
                    TransformPoints[1].transform.position, Time.deltaTime * Speed);
                if (LockToCameraX)
                {
                    ParentObj.position = new Vector3(CameraObj.position.x + XOffset, ParentObj.position.y, ParentObj.position.z);
                }
                break;
            case AnimationMode.Exit:
                BossObject.transform.position = Vector3.Lerp(BossObject.transform.position,
                    TransformPoints[2].transform.position, Time.deltaTime * Speed);
                break;
	    }
	}
}

/*
 * Once this object's x is at most 12 units past the game camera's x, stops the background animator
 * and eases the background camera toward a target pose every frame.
 */
using UnityEngine;

public class XoxilleCameraTarget : MonoBehaviour
{
    public Transform thisTrans;
    public Transform GameCameraTrans, BackgroundCameraTrans;
    public Transform XoxilleCamTarget;
    public Animator BackgroundAnimation;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x <= (12 + GameCameraTrans.position.x))
        {
            BackgroundAnimation.enabled = false;
            
            // Lerp clamps its factor to 1, so each frame closes Time.deltaTime * Speed of the
            // remaining gap: with Speed 3 at 60 fps, that is 5%.
            BackgroundCameraTrans.position = Vector3.Lerp(BackgroundCameraTrans.position, XoxilleCamTarget.position, Time.deltaTime * Speed);
            BackgroundCameraTrans.rotation = Quaternion.Lerp(BackgroundCameraTrans.rotation, XoxilleCamTarget.rotation, Time.deltaTime * Speed);
        }
    }
}

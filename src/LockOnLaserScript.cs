/*
 * Holds the object still until it comes within 12 units of the camera's x. It then parents it to
 * the camera and eases it toward the player each frame.
 */
using UnityEngine;

public class LockOnLaserScript : MonoBehaviour
{
    private Transform thisTrans;

    private Transform CameraTrans;
    public Transform PlayerTrans;
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            thisTrans.parent = CameraTrans;
            // Each frame covers a fraction Speed*dt of the gap; with Speed 2 at 60 fps that is
            // about 3% of the remaining distance.
            thisTrans.position = Vector3.Lerp(thisTrans.position, PlayerTrans.position, Speed * Time.deltaTime);
        }
    }
}

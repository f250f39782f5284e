/*
 * Moves a laser diagonally and bounces it inside XLimits and YLimits, parented to the Game Camera
 * so it travels with the camera. Speed is applied once per physics step and is not scaled by time.
 */
using UnityEngine;

public class BouncingLaserScript : MonoBehaviour
{
    private Transform thisTrans;
    private Transform CameraTrans;
    private float DirectionX;
    private float DirectionY;
    public Vector2 XLimits;
    public Vector2 YLimits;
    public float Speed;

    // Use this for initialization
    void Start()
    {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
        thisTrans.parent = CameraTrans;

        ResetDirectionX();
        ResetDirectionY();

    }

    void ResetDirectionX()
    {
        // Integer Random.Range excludes its maximum, so this gives -2, -1 or 0; 0 becomes -1, so
        // the start is -1 two times in three and -2 otherwise, always left or down.
        DirectionX = Random.Range(-2, 1);
        if (DirectionX == 0)
        {
            DirectionX = -1;
        }
    }
    void ResetDirectionY()
    {
        DirectionY = Random.Range(-2, 1);
        if (DirectionY == 0)
        {
            DirectionY = -1;
        }

    }

    void FixedUpdate()
    {

        thisTrans.localPosition = new Vector3(thisTrans.localPosition.x + DirectionX * Speed, thisTrans.localPosition.y + DirectionY * Speed,
            thisTrans.localPosition.z);

        if (thisTrans.localPosition.x <= XLimits.x)
        {
            DirectionX = 1;
        }
        if (thisTrans.localPosition.x >= XLimits.y)
        {
            DirectionX = -1;
        }
        if (thisTrans.localPosition.y <= YLimits.x)
        {
            DirectionY = 1;
        }
        if (thisTrans.localPosition.y >= YLimits.y)
        {
            DirectionY = -1;
        }
    }
}

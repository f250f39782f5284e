/*
 * Shows the boss warning once this marker comes within 12 units to the right of the camera named
 * Game Camera, then disables itself so the warning fires only once.
 */
using UnityEngine;

public class BossActivator : MonoBehaviour
{
    private Transform thisTrans;
    private Transform CameraTrans;
    public GameObject BossWarning;

    // Use this for initialization
    void Start()
    {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
    }

    void FixedUpdate()
    {
        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            BossWarning.SetActive(true);
            gameObject.SetActive(false);

        }
    }
}

/*
 * Shows a boss countdown once this marker nears the camera, and removes itself when the camera
 * reaches a point 12 units before endTrans.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateBossTimer : MonoBehaviour
{

    public Transform camTrans;
    public Transform thisTrans;
    public Transform endTrans;
    public float BossTimer;
    public Text BossTimerDisplay;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (thisTrans.position.x <= 12 + camTrans.position.x)
        {
            // E.g. with the end at 120 and the camera at 60, this gives (60 - 12) / 6 = 8, shown
            // rounded as 8.
            BossTimer = ((endTrans.position.x - camTrans.position.x) - 12) * (1f/6f);
            BossTimerDisplay.text = BossTimer.ToString("F0");

        }
        if (camTrans.position.x >= endTrans.position.x - 12)
        {
            BossTimerDisplay.text = string.Empty;
            Destroy(gameObject);
        }
    }
}

/*
 * Sets the boss's Health to 0 on every physics step once this marker is within 12 units to the
 * right of the Game Camera.
 */
using UnityEngine;

public class BossTimeOut : MonoBehaviour
{
    public EnemyScript bossEnemyScript;

    private Transform CameraTrans;
    private Transform thisTrans;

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
            bossEnemyScript.Health = 0;
        }
    }
}

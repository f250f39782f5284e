/*
 * One-shot trigger that sets the final boss's phase once the camera's x comes within 12 units of
 * thisTrans, then destroys itself.
 */
using UnityEngine;

public class ThanatosAngleSwitch : MonoBehaviour {

    public Transform thisTrans;
    Transform CameraTrans;
    public FinalBossScript BossScript;
    public int PhaseToSwitchTo;

	// Use this for initialization
	void Start () {

        CameraTrans = GameObject.Find("Game Camera").transform;

	}
	
	// Update is called once per frame
	void Update () {

        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            BossScript.BossPhase = PhaseToSwitchTo;
            Destroy(this.gameObject);
        }

    }
}

/*
 * Switches a helper between a hovering object and an attacking object on a timer. It waits
 * AttackTimeDelay seconds, shows the attack for AttackLength seconds, then goes back to hovering.
 * The wait pauses while the boss is in phase 1, but an attack that has started always runs its
 * full length.
 */
using UnityEngine;

public class AssistCharactersScript : MonoBehaviour
{
    public GameObject HoverObj;
    public GameObject AttackObj;
    public Animator AttackAnimator;
    private float AttackTimer;
    private float AttackLengthTimer;
    public float AttackTimeDelay;
    public int AttackPhase;
    public float AttackLength;
    public FinalBossScript BossScript;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (AttackPhase)
        {
            case 0:
                // Only the wait is frozen in boss phase 1; the timer keeps its value and resumes
                // after that phase.
                if (BossScript.BossPhase != 1)
                {
                    AttackTimer += Time.deltaTime;
                }
                if (AttackTimer >= AttackTimeDelay)
                {
                    AttackPhase = 1;
                    HoverObj.SetActive(false);
                    AttackObj.SetActive(true);
                    // Rebind restarts the attack animation from its default state each time the
                    // object reappears.
                    AttackAnimator.Rebind();
                    AttackTimer = 0;
                }
                break;
            case 1:

                AttackLengthTimer += Time.deltaTime;
                if (AttackLengthTimer >= AttackLength)
                {
                    AttackPhase = 0;
                    HoverObj.SetActive(true);
                    AttackObj.SetActive(false);
                    AttackLengthTimer = 0;
                }
                break;
        }
    }
}

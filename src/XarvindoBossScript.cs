/*
 * Runs a three-phase boss fight. The fight starts once the activator's x is at most 12 units past
 * the game camera's x. From then on, a 0.2 s tick clock in FixedUpdate drives the bullet volleys
 * of the current phase. XarvindoHit drains the current phase's health pool, and when that pool
 * empties it advances Phase and resets the tick count and the 84 s phase timer. Phase 3 runs a
 * one-shot ending that hides the health bar and moves the camera, then parks at 4, where no
 * attacks run. HealthPhases needs at least three entries, since every health sum reads indexes 0
 * to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class XarvindoBossScript: MonoBehaviour
{
    public GameObject AutoAimBullet, AutoAimBullet2, AutoAimBullet3;
    public Transform AutoAimSpot1, AutoAimSpot2, AutoAimSpot3;
    public int Phase = 0;
    public float PatternTimer;
    public int PatternTick;
    public float PhaseTimer;
    public bool ConfirmBulletsFired;
    public bool BossActive;
    public Transform Activator;
    public Animator XarvindoAnimation;
    Transform CameraTrans;
    /// <summary>
    /// Health pool for each phase, indexed by Phase. Damage only lands on the current entry, so any
    /// overshoot below zero stays there and lowers the summed total.
    /// </summary>
    public int[] HealthPhases;
    public Transform XarvindoDeadSpot;
    public BossHealthDisplay HealthDisplay;
    public GameMaster thisGameMaster;
    public bool BonusAwarded;
    public int DifficultyLevel;

    void Start()
    {
        CameraTrans = GameObject.Find("Game Camera").transform; //Finds the game camera's position
        
        // The animation stays frozen until the activator check below first passes.
        XarvindoAnimation.speed = 0;

        // PlayerPrefs returns 0 when the key is missing, and only the value 1 changes a pattern,
        // adding an extra volley in phase 2.
        DifficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");
    }

    void FixedUpdate()
    { 
        if (Activator.position.x <= (12 + CameraTrans.position.x))
        {
            // Runs once: the bar is seeded with the full three-phase total before BossActive
            // latches.
            if (!BossActive)
            {
                HealthDisplay.gameObject.SetActive(true);
                HealthDisplay.GetInitialHealthValue(HealthPhases[0] + HealthPhases[1] + HealthPhases[2]);
                BossActive = true;
            }

            XarvindoAnimation.speed = 1;
        }

        if (BossActive)
        {
            // Rewritten every step so the bar follows hits, including after the fight ends.
            HealthDisplay.TrueHealthValue = HealthPhases[0] + HealthPhases[1] + HealthPhases[2];

            //Pattern Timer
            PatternTimer += Time.deltaTime;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the tick advances every 0.2
            // s of game time. Clearing ConfirmBulletsFired allows at most one volley per tick
            // value.
            if (PatternTimer >= 0.2f)
            {
                PatternTick++;
                PatternTimer = 0;
                ConfirmBulletsFired = false;
            }

            //Timer + Hard timeout
            PhaseTimer += Time.deltaTime;
            // After 84 seconds in any one phase the fight ends as if defeated; the timer resets on
            // each phase change, and the end phases are left alone.
            if (PhaseTimer >= 84 && Phase < 3)
            {
                Phase = 3;
            }

            //Start of Attacks
            switch (Phase)
            {
                case 0:
                    if (PatternTick == 4 && !ConfirmBulletsFired)
                    {
                        GameObject TempBullet = Instantiate(AutoAimBullet, AutoAimSpot1.position, new Quaternion(0, 0, 0, 0));
                        ConfirmBulletsFired = true;
                    }

                    // Fires from the second spot and restarts the count, so the two spots
                    // alternate every 0.8 s in a 1.6 s cycle.
                    if (PatternTick == 8 && !ConfirmBulletsFired)
                    {
                        GameObject TempBullet = Instantiate(AutoAimBullet, AutoAimSpot2.position, new Quaternion(0, 0, 0, 0));
                        ConfirmBulletsFired = true;
                        PatternTick = 0;
                    }
                    break;

                case 1:
                    if (PatternTick == 4 && !ConfirmBulletsFired)
                    {
                        // The pair is spread 0.5 units above and below the third spot and repeats
                        // every 0.8 s.
                        GameObject TempBullet = Instantiate(AutoAimBullet2, new Vector3(AutoAimSpot3.position.x, AutoAimSpot3.position.y + 0.5f, AutoAimSpot3.position.z), new Quaternion(0, 0, 0, 0));
                        GameObject TempBullet2 = Instantiate(AutoAimBullet2, new Vector3(AutoAimSpot3.position.x, AutoAimSpot3.position.y - 0.5f, AutoAimSpot3.position.z), new Quaternion(0, 0, 0, 0));
                        ConfirmBulletsFired = true;
                        PatternTick = 0;
                    }
                    break;

                case 2:
                    if (PatternTick == 0 && !ConfirmBulletsFired)
                    {
                        GameObject SpinBullet = Instantiate(AutoAimBullet3, AutoAimSpot1.position, new Quaternion(0, 0, 0, 0));
                        // The two spin bullets leave tilted +15 and -15 degrees about z.
                        SpinBullet.transform.eulerAngles = new Vector3(0, 0, 15);
                        GameObject SpinBullet1 = Instantiate(AutoAimBullet3, AutoAimSpot2.position, new Quaternion(0, 0, 0, 0));
                        SpinBullet1.transform.eulerAngles = new Vector3(0, 0, -15);
                        ConfirmBulletsFired = true;
                    }
                    if (PatternTick == 2 && !ConfirmBulletsFired && DifficultyLevel == 1)
                    {
                        GameObject SpinBullet = Instantiate(AutoAimBullet3, AutoAimSpot1.position, new Quaternion(0, 0, 0, 0));
                        SpinBullet.transform.eulerAngles = new Vector3(0, 0, 15);
                        GameObject SpinBullet1 = Instantiate(AutoAimBullet3, AutoAimSpot2.position, new Quaternion(0, 0, 0, 0));
                        SpinBullet1.transform.eulerAngles = new Vector3(0, 0, -15);
                        ConfirmBulletsFired = true;
                    }

                    if (PatternTick == 4 && !ConfirmBulletsFired)
                    {
                        GameObject TempBullet = Instantiate(AutoAimBullet2, new Vector3(AutoAimSpot3.position.x, AutoAimSpot3.position.y + 0.5f, AutoAimSpot3.position.z), new Quaternion(0, 0, 0, 0));
                        GameObject TempBullet2 = Instantiate(AutoAimBullet2, new Vector3(AutoAimSpot3.position.x, AutoAimSpot3.position.y - 0.5f, AutoAimSpot3.position.z), new Quaternion(0, 0, 0, 0));
                        ConfirmBulletsFired = true;
                        // Setting -1 rather than 0 makes the next tick land on 0 and fire the spin
                        // volley again, so the pattern runs ticks 0 to 4, one round per 1.0 s.
                        PatternTick = -1;
                    }
                    break;

                case 3:
                    HealthDisplay.gameObject.SetActive(false);
                    // Camera x becomes 12 left of the dead spot, matching the 12 unit activation
                    // offset. Moving to Phase 4 stops this from repeating.
                    CameraTrans.position = new Vector3(XarvindoDeadSpot.position.x - 12, CameraTrans.position.y, CameraTrans.position.z);
                    Phase = 4;
                    break;
            }
        }
    }

    public void XarvindoHit(int HealthDamage)
    {
        if (Phase < HealthPhases.Length)
        {
            HealthPhases[Phase] -= HealthDamage;
            // Excess damage is not carried into the next phase: with 1 health left, a 5 damage hit
            // leaves -4 here.
            if (HealthPhases[Phase] <= 0)
            {
                PhaseTimer = 0;
                PatternTick = 0;
                Phase++;
            }
            // The 5000 bonus is awarded once, when the summed pools reach zero or below.
            if (HealthPhases[0] + HealthPhases[1] + HealthPhases[2] <= 0 && BonusAwarded == false)
            {
                thisGameMaster.Score += 5000;
                BonusAwarded = true;
            }
        }
    }
}

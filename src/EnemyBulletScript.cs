/*
 * Drives one enemy bullet that stays hidden and inert until its timer reaches ActivateTimer, and
 * then shows itself, leaves its spawner and moves. The timer comes from a StationaryBulletSpray,
 * from the parent's EnemyScript, or from the bullet's own clock when
 * NoParentScriptStartAutomatically is set. Update handles activation, simple straight or turning
 * flight, and off-screen expiry. FixedUpdate handles grazing and hitting the player, deflection,
 * and stamp-driven AdvancedMovement. In each mode the bullet ends by destroying its own GameObject
 * once its time, stamps or screen box run out.
 */
using UnityEngine;

public class EnemyBulletScript : MonoBehaviour
{
    /// <summary>
    /// Seconds of simple-movement life left after activation. It only counts down in Update when
    /// AdvancedMovement is off, and it is forced to zero when the bullet leaves the screen box.
    /// </summary>
    public float DurationTimer = 3.0f;
    public bool AdvancedMovement;
    [System.Serializable]
    public class MovementStamp
    {
        public float Duration;
        public float Speed;
        public float RotationSpeed;
        public bool PointAtPlayer;
        public bool FlipDirection;
        public bool ScreenLoop;
    }
    public MovementStamp[] MovementStamps;

    private Transform thisTrans;
    public float MovementSpeed;
    public float RotationSpeed;
    public float ActivateTimer;
    public MeshRenderer thisRender;
    Transform MyParent;
    EnemyScript thisEnemyScript;
    public StationaryBulletSpray thisBulletSprayScript;

    public bool ResetRotation;
    public Quaternion ResetRotTo;

    bool Enabled;
    public bool MatchGameCam;
    public Transform GameCameraTrans;
    AudioSource thisAudio;
    Transform CenterOfRoy;
    public bool HeatSeeking;
    public bool PointAtPlayerInitially;

    public AudioSource BulletSpraySource;
    public SpriteRenderer thisSpriteRenderer;

    public Transform CrosshairTrans;
    /// <summary>
    /// Time spent in the current stamp. Once MovementPhase reaches MovementStamps.Length, the
    /// bullet is destroyed.
    /// </summary>
    float MovementTimer;
    int MovementPhase;

    float BulletTimer;
    public bool NoParentScriptStartAutomatically;
    public bool DisableInRelaxed;
    /// <summary>
    /// Limits the 3-point graze award to one per bullet.
    /// </summary>
    bool GrazePointAwarded;
    public GameMaster GameMasterScript;

    public bool ManualDisable;

    PlayerScript PlayerScr;

    public bool FindDefelctObj;
    GameObject DeflectObj;
    public GameObject ExplosionObj;
    public bool SelfDestructWhenNearPlayer;

void Awake()
    {
        // In difficulty level 0, bullets flagged DisableInRelaxed remove themselves.
        if (PlayerPrefs.GetInt("DifficultyLevel") == 0 && DisableInRelaxed)
        {
            Destroy(gameObject);
        }
        thisTrans = gameObject.transform;
        MyParent = gameObject.transform.parent;
        // Bullets without a spray script and without auto-start read their timer from the parent's
        // EnemyScript, so they must spawn as a child of an enemy.
        if (!NoParentScriptStartAutomatically && thisBulletSprayScript == null)
        {
            thisEnemyScript = MyParent.gameObject.GetComponent<EnemyScript>();
        }
        // The child tagged BulletModel is the visual, and if several children match, the last one
        // wins. It stays hidden until activation in Update.
        foreach (Transform q in transform)
        {
            if (q.tag == "BulletModel")
            {
                thisSpriteRenderer = q.GetComponent<SpriteRenderer>();

            }

        }
        thisSpriteRenderer.enabled = false;
        if (GameCameraTrans == null)
        {
            GameCameraTrans = GameObject.Find("Game Camera").transform;
        }
        if (GameMasterScript == null)
        {
            GameMasterScript = GameObject.Find("GameMaster").GetComponent<GameMaster>();
        }
        thisAudio = gameObject.GetComponent<AudioSource>();
        thisAudio.enabled = false;
        // The spray sound comes from one shared scene AudioSource, which each bullet plays once
        // when it activates.
        BulletSpraySource = GameObject.Find("SFX1_BulletSpray1").GetComponent<AudioSource>();
        CenterOfRoy = GameObject.FindGameObjectWithTag("CenterOfRoy").transform;
        // The PlayerScript sits on the parent of the CenterOfRoy object, and that object is also
        // the point used for aiming and hit distance.
        PlayerScr = CenterOfRoy.parent.gameObject.GetComponent<PlayerScript>();

        if (FindDefelctObj)
        {
            DeflectObj = GameObject.FindGameObjectWithTag("DeflectObj");
        }

    }

    void FixedUpdate()
    {
        // Auto-start bullets start their timer at ActivateTimer, so the activation check below
        // passes on the first tick, and count on from there.
        if (NoParentScriptStartAutomatically)
        {
            BulletTimer = Mathf.Max(BulletTimer + Time.deltaTime, ActivateTimer);
        }
        else
        {
            // A bullet with a spawner mirrors the spawner's timer, so bullets of one spray appear
            // at the times set by their own ActivateTimer values.
            if (thisBulletSprayScript != null)
            {
                BulletTimer = thisBulletSprayScript.BulletTimer;
            }
            else
            {
                BulletTimer = thisEnemyScript.BulletTimer;
            }
        }

        if (BulletTimer >= ActivateTimer)
        {
            float DistanceCalc = Vector2.Distance(thisTrans.position, CenterOfRoy.position);



            // Both radii scale with the bullet's x scale. The hit radius is half the scale times
            // 0.68333, and the graze radius adds 0.85 to that. For a scale of 1, that gives about
            // 0.342 and 1.192, so entering the outer ring scores the graze even when a hit
            // follows.
            if (DistanceCalc <= thisTrans.localScale.x / 2 * 0.68333f + 0.85f &&
                PlayerScr.CurrentlyDead == false)
            {
                if (GrazePointAwarded == false)
                {
                    GameMasterScript.Score += 3;
                    GrazePointAwarded = true;
                }
                if (DistanceCalc <= thisTrans.localScale.x / 2 * 0.68333f &&
                PlayerScr.CurrentlyDead == false)
                {
                    if (SelfDestructWhenNearPlayer == false)
                    {
                        PlayerScr.HitEnemy();
                    }
                    else
                    {
                        // A self-destructing bullet only hurts the player once half a second has
                        // passed since activation.
                        if (BulletTimer >= ActivateTimer + 0.5f)
                        {
                            PlayerScr.HitEnemy();
                        }
                    }
                    
                }
            }

            // DeflectObj is only looked up when FindDefelctObj is set. Within 1.5 units of it, the
            // bullet is replaced by ExplosionObj.
            if (DeflectObj != null)
            {
                if (Vector2.Distance(DeflectObj.transform.position, thisTrans.position) <= 1.5f)
                {
                    GameObject ExplosionClone = Instantiate(ExplosionObj, thisTrans.position, thisTrans.rotation);
                    Destroy(gameObject);
                }
            }

            if (Enabled == true)
            {
                if (AdvancedMovement == true)
                {
                    // Time.deltaTime here is the fixed step, so each stamp's Duration is counted
                    // in physics ticks.
                    MovementTimer += Time.deltaTime;
                    if (MovementTimer >= MovementStamps[MovementPhase].Duration)
                    {
                        MovementPhase += 1;
                        MovementTimer = 0;
                        if (MovementPhase < MovementStamps.Length)
                        {
                            // Retargeting and flipping only happen as a new stamp begins, so the
                            // first stamp's PointAtPlayer and FlipDirection are never applied.
                            if (MovementStamps[MovementPhase].PointAtPlayer == true)
                            {
                                // LookAt aims the forward axis at the player. The next two lines
                                // move the x angle it produced into z and zero x and y, leaving a
                                // rotation about z alone.
                                thisTrans.LookAt(CenterOfRoy.position);
                                thisTrans.eulerAngles = new Vector3(thisTrans.eulerAngles.x, thisTrans.eulerAngles.y, thisTrans.eulerAngles.x);
                                thisTrans.eulerAngles = new Vector3(0, 0, thisTrans.eulerAngles.z);
                            }
                            if (MovementStamps[MovementPhase].FlipDirection == true)
                            {
                                // Turns the bullet around by subtracting 180 from its z angle.
                                transform.eulerAngles = new Vector3(thisTrans.eulerAngles.x, thisTrans.eulerAngles.y, thisTrans.eulerAngles.z - 180);
                            }
                        }
                    }
                    if (MovementPhase >= MovementStamps.Length)
                    {
                        Destroy(gameObject);
                    }
                    else
                    {

                        if (MovementStamps[MovementPhase].Speed != 0)
                        {
                            // Translate works in local space, so the bullet travels along its own
                            // negative x axis, whichever way its rotation points.
                            thisTrans.Translate(Vector3.left * MovementStamps[MovementPhase].Speed * Time.deltaTime);
                        }
                        if (MovementStamps[MovementPhase].RotationSpeed != 0)
                        {
                            transform.Rotate(Vector3.forward * MovementStamps[MovementPhase].RotationSpeed * Time.deltaTime);
                        }
                        if (MovementStamps[MovementPhase].ScreenLoop == true)
                        {
                            // Wraps the local position across a box of ±6.5 by ±11.3. The bullet
                            // lands exactly on the edge value, so for a looping last stamp the
                            // bounds check below never fires.
                            if (thisTrans.localPosition.y < -6.5f)
                            {
                                thisTrans.localPosition = new Vector3(thisTrans.localPosition.x, 6.5f, thisTrans.localPosition.z);
                            }
                            if (thisTrans.localPosition.y > 6.5f)
                            {
                                thisTrans.localPosition = new Vector3(thisTrans.localPosition.x, -6.5f, thisTrans.localPosition.z);
                            }
                            if (thisTrans.localPosition.x < -11.3f)
                            {
                                thisTrans.localPosition = new Vector3(11.3f, thisTrans.localPosition.y, thisTrans.localPosition.z);
                            }
                            if (thisTrans.localPosition.x > 11.3f)
                            {
                                thisTrans.localPosition = new Vector3(-11.3f, thisTrans.localPosition.y, thisTrans.localPosition.z);
                            }
                        }
                        // On the last stamp, leaving the box fills MovementTimer, so the next tick
                        // steps past the end and destroys the bullet. Earlier stamps may leave the
                        // box freely.
                        if ((MovementPhase == MovementStamps.Length - 1))
                        {
                            if ((ManualDisable == false))
                            {
                                if (thisTrans.localPosition.y < -6.5f)
                                {
                                    MovementTimer = MovementStamps[MovementPhase].Duration;
                                }
                                if (thisTrans.localPosition.y > 6.5f)
                                {
                                    MovementTimer = MovementStamps[MovementPhase].Duration;
                                }
                                if (thisTrans.localPosition.x < -11.3f)
                                {
                                    MovementTimer = MovementStamps[MovementPhase].Duration;
                                }
                                if (thisTrans.localPosition.x > 11.3f)
                                {
                                    MovementTimer = MovementStamps[MovementPhase].Duration;
                                }
                            }

                        }
                    }

                }
            }
        }
    }


    void Update()
    {
        if (NoParentScriptStartAutomatically)
        {
            // Update only clamps the auto-start timer up to ActivateTimer, and FixedUpdate does
            // the counting.
            BulletTimer = Mathf.Max(BulletTimer, ActivateTimer);
        }
        else
        {
            if (thisBulletSprayScript != null)
            {
                BulletTimer = thisBulletSprayScript.BulletTimer;
            }
            else
            {
                BulletTimer = thisEnemyScript.BulletTimer;
            }
        }
        if (BulletTimer >= ActivateTimer)
        {
            // Runs once, on the first frame that the timer reaches ActivateTimer.
            if (Enabled == false)
            {
                // Unparenting lets the bullet move in world space, independent of the enemy.
                // MatchGameCam parents it to the camera instead, so its local position and the
                // bounds checks become camera-relative.
                if (MatchGameCam == false)
                {
                    thisTrans.parent = null;
                }
                else
                {
                    thisTrans.parent = GameCameraTrans;
                }
                thisSpriteRenderer.enabled = true;
                if (ResetRotation == true)
                {
                    thisTrans.rotation = ResetRotTo;
                }
                if (PointAtPlayerInitially == true)
                {
                    thisTrans.LookAt(CenterOfRoy.position);
                    thisTrans.eulerAngles = new Vector3(thisTrans.eulerAngles.x, thisTrans.eulerAngles.y, thisTrans.eulerAngles.x);
                    thisTrans.eulerAngles = new Vector3(0, 0, thisTrans.eulerAngles.z);
                }
                BulletSpraySource.Play();
                Enabled = true;
                // A self-destructing bullet that activates within half its scale times 0.68333,
                // plus 0.3, of the player is removed at once.
                if (SelfDestructWhenNearPlayer == true)
                {
                    if (Vector2.Distance(thisTrans.position, CenterOfRoy.position) <= thisTrans.localScale.x / 2 * 0.68333f + 0.3f)
                    {
                        Destroy(gameObject);
                    }
                }
            }

            // Simple movement runs per frame here, while AdvancedMovement is handled entirely in
            // FixedUpdate.
            if (AdvancedMovement == false)
            {
                thisTrans.Translate(Vector3.left * MovementSpeed * Time.deltaTime);
                if (HeatSeeking == false)
                {
                    thisTrans.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
                }
                else
                {
                    // The turn stops at ±45 degrees about the z axis.
                    if (thisTrans.position.y > CenterOfRoy.position.y)
                    {
                        // DeltaAngle turns the 0 to 360 Euler z into a signed angle, so a z of 350
                        // gives -10 and the limit works on both sides of zero.
                        if (Mathf.DeltaAngle(0, thisTrans.eulerAngles.z) < 45)
                        {
                            thisTrans.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
                        }
                    }
                    if (thisTrans.position.y < CenterOfRoy.position.y)
                    {
                        if (Mathf.DeltaAngle(0, thisTrans.eulerAngles.z) > -45)
                        {
                            thisTrans.Rotate(Vector3.forward * -RotationSpeed * Time.deltaTime);
                        }
                    }
                }
                
                // Leaving the camera box zeroes DurationTimer, so the countdown below destroys the
                // bullet on this same frame. With ManualDisable set, only the timer can end the
                // bullet.
                if (ManualDisable == false)
                {
                    // Unparented bullets measure their offset from the camera's world position,
                    // while camera-parented bullets use their local position as it is.
                    if (MatchGameCam == false)
                    {
                        if (
                    thisTrans.position.y - GameCameraTrans.position.y < -6.5f ||
                    thisTrans.localPosition.y - GameCameraTrans.position.y > 6.5f
                    )
                        {
                            DurationTimer = 0;
                        }
                        if (
                    thisTrans.localPosition.x - GameCameraTrans.position.x < -11.3f ||
                    thisTrans.localPosition.x - GameCameraTrans.position.x > 11.3f
                    )
                        {
                            DurationTimer = 0;
                        }
                    }
                    else
                    {
                        if (
                    thisTrans.localPosition.y < -6.5f ||
                    thisTrans.localPosition.y > 6.5f
                    )
                        {
                            DurationTimer = 0;
                        }
                        if (
                    thisTrans.localPosition.x < -11.3f ||
                    thisTrans.localPosition.x > 11.3f
                    )
                        {
                            DurationTimer = 0;
                        }
                    }
                   
                }
                
                DurationTimer -= Time.deltaTime;
                if (DurationTimer <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}

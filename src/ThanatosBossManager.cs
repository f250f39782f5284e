/*
 * Runs the Thanatos boss fight once the camera comes within 12 units of this object. During the
 * fight it shows and feeds the health display and moves the boss to the next preset position every
 * three seconds. It also eases a camera rig toward a centre point and flashes the boss when hit.
 * ThanatosHit is the entry point for damage. When health reaches zero, the bonus is paid once and
 * the game camera jumps to the fight's end marker, which in turn hides the health display.
 */
using UnityEngine;

public class ThanatosBossManager : MonoBehaviour {

    Transform thisTrans;
    public Transform ThanatosHolderTrans;
    public Transform CameraTrans;
    public Transform GameCameraTrans;
    public Transform CameraCenter;
    public Transform[] ThanatosPositions;
    public float CameraSpeed;
    public float ThanatosSpeed;
    public int ThanatosHealth;
    public MeshRenderer ThanatosBody;
    public PlayerScript PlayerScr;
    public float PositionTimer;
    public int CurrentPosition;
    public GameObject ThanatosBossAnimation;
    public bool BossActive;
    public BossHealthDisplay HealthDisplay;
    public GameMaster thisGameMaster;
    public bool BonusAwarded;
    public Transform ThanatosBossEnd;


	void Start () {

        // This overwrites any inspector value. CameraTrans is the separately assigned rig that
        // gets eased, while this transform drives the trigger checks.
        GameCameraTrans = GameObject.Find("Game Camera").transform;

        thisTrans = this.transform;
        ThanatosBossAnimation.SetActive(false);
	}

    /// <summary>
    /// Brightness multiplier sent to the shader; 1 is normal.
    /// </summary>
    float ThanatosHitFlash = 1f;

    public void ThanatosHit()
    {

        ThanatosHealth--;
        // The flash decays at 8 per second, so it lasts about 0.19 seconds.
        ThanatosHitFlash = 2.5f;
        thisGameMaster.Score += 5;
    }
	
	void FixedUpdate () {

        if (thisTrans.position.x <= 12 + GameCameraTrans.position.x)
        {

            if (BossActive == false)
            {
                HealthDisplay.gameObject.SetActive(true);
                HealthDisplay.GetInitialHealthValue(ThanatosHealth);
                BossActive = true;
            }
            HealthDisplay.TrueHealthValue = ThanatosHealth;
            if (ThanatosBossAnimation != null)
            {
                ThanatosBossAnimation.SetActive(true);
            }
            PositionTimer += Time.deltaTime;
            if (PositionTimer > 3f)
            {
                CurrentPosition++;
                if (CurrentPosition >= ThanatosPositions.Length)
                {
                    CurrentPosition = 0;
                }
                PositionTimer = 0f;
            }

            PlayerScr.ThreeDee = true;
            // Lerping by speed times delta each step closes a fixed fraction of the remaining gap,
            // so the boss slows as it nears its target.
            ThanatosHolderTrans.position = Vector3.Lerp(ThanatosHolderTrans.position, ThanatosPositions[CurrentPosition].position, ThanatosSpeed * Time.deltaTime);
            ThanatosHolderTrans.rotation = Quaternion.Lerp(ThanatosHolderTrans.rotation, ThanatosPositions[CurrentPosition].rotation, ThanatosSpeed * Time.deltaTime);

            CameraTrans.position = Vector3.Lerp(CameraTrans.position, CameraCenter.position, CameraSpeed * Time.deltaTime);
            if (ThanatosHitFlash > 1f)
            {
                ThanatosHitFlash -= Time.deltaTime * 8f;
            }
            else
            {
                ThanatosHitFlash = 1f;
            }
            if (ThanatosHitFlash < 1f)
            {
                ThanatosHitFlash = 1f;
            }

            ThanatosBody.material.SetFloat("_Brightness", ThanatosHitFlash);

            if (ThanatosHealth <= 0)
            {

                if (BonusAwarded == false)
                {
                    thisGameMaster.Score += 5000;
                    BonusAwarded = true;
                }
                // Placing the camera 12 units before ThanatosBossEnd makes the check below true in
                // the same step.
                GameCameraTrans.position = new Vector3(ThanatosBossEnd.position.x - 12f, GameCameraTrans.position.y, GameCameraTrans.position.z);
            }

            if (ThanatosBossEnd.position.x <= 12 + GameCameraTrans.position.x)
            {
                HealthDisplay.gameObject.SetActive(false);
            }

        }
    }
}

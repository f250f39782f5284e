/*
 * Runs a boss sequence as a forward-only state machine on CurrentMode, from 0 up to 6, with one
 * step per Update. The player's plate grows, is pulled off its parent into the boss and shrinks
 * away while the boss scales up. After the first watched dialogue object is gone, a laser tracks
 * and drags the player while homing bullets spawn on a timer. When a marker scrolls near the
 * camera, the boss swaps for a falling-apart model. Once the second dialogue is gone, a green
 * filter fades in and switches the player to 3D.
 */
using UnityEngine;

public class ClouvenBossScript : MonoBehaviour {
    public Transform ClouvenTrans;
    public Transform ClouvenMovementTrans;
    public Transform LaserObj;
    public GameObject LazerBlazer;
    public int CurrentMode;
    public Transform RoyPlate;
    public PlayerScript RoyScript;
    public Animator ClouvenAnimator;
    public Animator LaserAnimator;
    public GameObject DialogueToWatch;
    public GameObject DialogueToWatch2;
    public MeshRenderer YoukaiFilter;
    /// <summary>
    /// This level sets both the green channel and the alpha of the filter tint. It only rises in
    /// mode 6, capped at 1.
    /// </summary>
    private float YoukaiFilterLevel;
    public Transform PlayerTrans;
    public GameObject NormalEyes;   
    public GameObject LazerEyes;
    public float LazerStretchOffset;
    public GameObject AutoAimBullet;
    /// <summary>
    /// This timer only counts down in mode 4. With the default of 3, the first bullet appears three
    /// seconds into that mode, and later bullets come every 0.7 s.
    /// </summary>
    public float AutoAimBulletTimer = 3f;
    /// <summary>
    /// Cycles 0, 1, 2, 3 and back to 0, advancing once per spawned bullet.
    /// </summary>
    public int BulletSide;
    public Transform GameCamTrans;
    public Transform LazerSpawnObj;
    public TextureSwapAnimatorNew RoyGlitchScript;
    public Spinner RoySpinScript;
    public Transform ClouvenFallingApartStart;
    public Transform ClouvenReturnsToFormStart;
    public Transform ClouvenFallingApartTrans;
    public Transform ClouvenReCenterTrans;

	// Use this for initialization
	void Start () {
        // The boss starts invisible at zero scale on its movement anchor, aimed at the laser
        // target. Its animation stays frozen until the first dialogue ends.
        ClouvenTrans.localScale = new Vector3(0f, 0f, 0f);
        ClouvenTrans.position = ClouvenMovementTrans.position;
        ClouvenTrans.LookAt(LaserObj);
        ClouvenAnimator.speed = 0f;
	}

	// Update is called once per frame
	void Update () {
	    switch (CurrentMode)
        {
            case 0:
                // The plate eases toward 8 but the mode ends at 7, so it finishes in finite time:
                // starting from scale 0, the gap of 8 shrinks to 1 after about ln 8 / 1.2 ≈ 1.7 s,
                // whereas reaching 8 itself would take forever.
                RoyPlate.localScale = Vector3.Lerp(RoyPlate.localScale, new Vector3(8f, 8f, 8f), Time.deltaTime * 1.2f);
                if (RoyPlate.localScale.x >= 7f)
                {
                    RoyPlate.localScale = new Vector3(7f, 7f, 7f);
                    CurrentMode = 1;
                    RoyGlitchScript.enabled = true;
                    RoySpinScript.enabled = true;
                }
                break;
            case 1:
                // Control is taken from the player and the plate is unparented on every frame of
                // mode 1. It then moves in world space toward the boss rather than with its old
                // parent.
                RoyScript.DisablePlateControl = true;
                RoyPlate.parent = null;
                RoyPlate.position = Vector3.Lerp(RoyPlate.position, ClouvenTrans.position, Time.deltaTime * 2.2f);
                RoyPlate.localScale = Vector3.Lerp(RoyPlate.localScale, new Vector3(2f, 2f, 2f), Time.deltaTime * 4f);
                // Mode 2 starts once the plate is within half a unit. The plate keeps being pulled
                // in mode 2 while it shrinks toward zero.
                if (Vector3.Distance(RoyPlate.position, ClouvenTrans.position) < 0.5f)
                {
                    CurrentMode = 2;
                }
                break;
            case 2:
                RoyPlate.position = Vector3.Lerp(RoyPlate.position, ClouvenTrans.position, Time.deltaTime * 2.2f);
                ClouvenTrans.localScale = Vector3.Lerp(ClouvenTrans.localScale, new Vector3(1.8f, 1.8f, 1.8f), Time.deltaTime);
                RoyPlate.localScale = Vector3.Lerp(RoyPlate.localScale, new Vector3(0f, 0f, 0f), Time.deltaTime * 5f);
                // Same early cut-off as the plate: the boss eases toward 1.8 at rate 1 and stops
                // at 1.6, which from scale 0 takes about ln 9 ≈ 2.2 s.
                if (ClouvenTrans.localScale.x >= 1.6f)
                {
                    ClouvenTrans.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    CurrentMode = 3;
                }
                break;
            case 3: 
                // Wait for Dialogue to end 
                if (DialogueToWatch == null)
                {
                    // Unity's null check reports a destroyed object as null, so this fires once
                    // the dialogue object has been destroyed. It also fires at once if the field
                    // was never assigned.
                    CurrentMode = 4;
                    ClouvenAnimator.speed = 1f;
                    NormalEyes.SetActive(false);
                    LazerEyes.SetActive(true);
                    LazerBlazer.SetActive(true);
                    LaserObj.gameObject.SetActive(true);
                }
                break;
            case 4:
                // The laser point chases the player at rate 1 while the player is dragged toward
                // it at a fifth of that. The beam pulls the player without snapping onto them.
                LaserObj.position = Vector3.Lerp(LaserObj.position, PlayerTrans.position, Time.deltaTime);
                PlayerTrans.position = Vector3.Lerp(PlayerTrans.position, LaserObj.position, Time.deltaTime * 0.2f);
                // Dependant on Clouven's postion directly so it'll negotiate the positional force
                ClouvenTrans.position = Vector3.Lerp(ClouvenTrans.position, ClouvenMovementTrans.position, Time.deltaTime * 1.1f);
                ClouvenTrans.LookAt(LaserObj);
                // The beam's y scale is the boss-to-target distance divided by LazerStretchOffset,
                // which must be nonzero; for example, 10 units with an offset of 2 gives a scale
                // of 5.
                LazerBlazer.transform.localScale = new Vector3(LazerBlazer.transform.localScale.x, (Vector3.Distance(LaserObj.position, ClouvenTrans.position) / LazerStretchOffset), LazerBlazer.transform.localScale.z);
                // Auto Aim Bullets
                AutoAimBulletTimer -= Time.deltaTime;
                // Only one bullet spawns per expiry, even after a long frame, because the timer is
                // reset to 0.7 rather than reduced by it.
                if (AutoAimBulletTimer <= 0)
                {
                    // Instantiate Bullets
                    switch (BulletSide)
                    {
                        case 0:
                            GameObject ProjectileBullet1 = (GameObject)Instantiate(AutoAimBullet, LazerSpawnObj.position, Quaternion.identity);
                            break;
                        case 1:
                            GameObject ProjectileBullet2 = (GameObject)Instantiate(AutoAimBullet, LazerSpawnObj.position, Quaternion.identity);
                            break;
                        case 2:
                            GameObject ProjectileBullet3 = (GameObject)Instantiate(AutoAimBullet, LazerSpawnObj.position, Quaternion.identity);
                            break;
                        case 3:
                            GameObject ProjectileBullet4 = (GameObject)Instantiate(AutoAimBullet, LazerSpawnObj.position, Quaternion.identity);
                            break;
                    }
                    BulletSide++;
                    if (BulletSide > 3)
                    {
                        BulletSide = 0;
                    }
                    AutoAimBulletTimer = 0.7f;
                }
                // Hit Point Effect
                if (ClouvenFallingApartStart.position.x <= 12f + GameCamTrans.position.x)
                {
                    // Decapitate Clouven as falling apart
                    ClouvenFallingApartTrans.position = ClouvenTrans.position;
                    // The falling-apart copy takes the live model's exact position and rotation
                    // before the live model, beam and target are hidden.
                    ClouvenFallingApartTrans.rotation = ClouvenTrans.rotation;
                    ClouvenFallingApartTrans.gameObject.SetActive(true);
                    ClouvenTrans.gameObject.SetActive(false);
                    LazerBlazer.SetActive(false);
                    LaserObj.gameObject.SetActive(false);
                    CurrentMode = 5;   
                }
                break;
            case 5:
                // Wait until Clouven's head falls into position
                ClouvenFallingApartTrans.position = Vector3.Lerp(ClouvenFallingApartTrans.position, ClouvenReCenterTrans.position, Time.deltaTime * 0.9f);
                if (DialogueToWatch2 == null)
                {
                    CurrentMode = 6;
                }
                break;
                case 6:
                    // Mode 6 never exits, so the filter activation and tint write repeat every
                    // frame.
                    YoukaiFilter.gameObject.SetActive(true);
                    if (YoukaiFilterLevel < 1)
                    {
                        YoukaiFilterLevel += Time.deltaTime * 0.7f;
                    }
                    else
                    {
                        YoukaiFilterLevel = 1f;
                    }
                    // Green and alpha rise together, so at level 0.5 the tint is (0, 0.5, 0, 0.5).
                    // At 0.7 per second the cap of 1 is reached about 1.4 s into mode 6.
                    YoukaiFilter.material.SetColor("_TintColor", new Color(0f, YoukaiFilterLevel, 0f, YoukaiFilterLevel));
                    // Hard Code Flicker Effect
                    if (YoukaiFilterLevel >= 0.796875f)
                    {
                        ClouvenFallingApartTrans.gameObject.SetActive(false);
                        RoyScript.ThreeDee = true;
                        RoyGlitchScript.enabled = false;
                        RoySpinScript.enabled = false;
                    }
                    break;
        }
	}
}

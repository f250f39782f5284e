/*
 * Runs a boss encounter as a phase machine. It waits for dialogue progress, attaches to the game
 * camera and takes bullet hits. It then stretches out, fades the screen to white, swaps sets of
 * objects, fades back and destroys itself. Update drives the phases and the hit glow, while
 * OnTriggerEnter2D handles damage only in phase 1. The camera script is kept disabled through
 * phases 1 to 3 and re-enabled when the fade finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class XarvindoAfterDarkScript : MonoBehaviour {

    Transform thisTrans;
    Transform GameCameraTrans;
    public NewDialogueKeyframe DialogueScript;
    public int Phase;
    public float Health;
    public GameObject ExplosionObjShort;
    public Renderer thisRender;
    /// <summary>
    /// Tint value for all four channels: 0.5 is rest and a hit sets 1. It decays at 20 per second,
    /// so the glow lasts about 0.025 seconds.
    /// </summary>
    float HitGlow = 0.5f;
    public GameObject BackgroundToDisable;
    public Camera BackgroundCamera;
    float TransitionTimer;
    public Image Fader;
    public Sprite PitchWhite;
    public Sprite PitchBlack;
    public GameObject[] ToDisable;
    public GameObject[] ToDestroy;
    public GameObject[] ToEnable;
    public CameraScriptPlay GameCamScript;
    public AudioSource thisAudio;

	void Start () {

        thisTrans = this.transform;
        GameCameraTrans = GameObject.Find("Game Camera").transform;

	}
	

	void Update () {

        if (HitGlow > 0.5f)
        {
            HitGlow -= Time.deltaTime * 20f;
        }
        else
        {
            HitGlow = 0.5f;
        }

        thisRender.material.SetColor("_TintColor", new Color(HitGlow, HitGlow, HitGlow, HitGlow));

        switch (Phase)
        {

            case 0:

                if (DialogueScript.DialogueProgress >= 5)
                {
                    thisTrans.position = new Vector3(GameCameraTrans.position.x, Mathf.Lerp(thisTrans.position.y, GameCameraTrans.position.y, Time.deltaTime * 3f), GameCameraTrans.position.z + 10f);
                    // Parenting keeps the boss moving with the camera; phase 1 then only eases its
                    // y.
                    thisTrans.parent = GameCameraTrans;
                    Phase = 1;
                }

                break;

                case 1:

                thisTrans.position = new Vector3(thisTrans.position.x, Mathf.Lerp(thisTrans.position.y, GameCameraTrans.position.y, Time.deltaTime * 3f), thisTrans.position.z);

                GameCamScript.enabled = false;

                break;

                case 2:

                GameCamScript.enabled = false;
                BackgroundToDisable.SetActive(false);
                BackgroundCamera.clearFlags = CameraClearFlags.Nothing;
                thisTrans.localScale = new Vector3(thisTrans.localScale.x + Time.deltaTime * 20f, thisTrans.localScale.y + Time.deltaTime * 10f, thisTrans.localScale.z + Time.deltaTime * 2f);

                TransitionTimer += Time.deltaTime;

                // The white fade's channels rise from 0 at 2 seconds to 1 at 3 seconds.
                if (TransitionTimer > 2f)
                {

                    Fader.color = new Color(TransitionTimer - 2f, TransitionTimer - 2f, TransitionTimer - 2f, TransitionTimer - 2f);
                    Fader.sprite = PitchWhite;

                }

                if (TransitionTimer > 4f)
                {

                    for (int s = 0; s < ToDisable.Length; s++)
                    {
                        if (ToDisable[s] != null)
                        {
                            ToDisable[s].SetActive(false);
                        }
                    }

                    for (int s = 0; s < ToEnable.Length; s++)
                    {
                        if (ToEnable[s] != null)
                        {
                            ToEnable[s].SetActive(true);
                        }
                    }

                    for (int s = 0; s < ToDestroy.Length; s++)
                    {
                        if (ToDestroy[s] != null)
                        {
                            Destroy(ToDestroy[s]);
                        }
                    }

                    // Restarting at 2 lets phase 3 count down: the channels stay above 1 for a
                    // second, then fade from 1 to 0.
                    TransitionTimer = 2f;
                    Phase = 3;
                }

                break;

            case 3:

                GameCamScript.enabled = false;

                TransitionTimer -= Time.deltaTime;

                Fader.color = new Color(TransitionTimer, TransitionTimer, TransitionTimer, TransitionTimer);

                if (TransitionTimer <= 0f)
                {
                    Fader.sprite = PitchBlack;
                    Phase = 4;
                    GameCamScript.enabled = true;
                }

                break;

            case 4:

                Destroy(this.gameObject);

                break;

        }

	}

    void OnTriggerEnter2D(Collider2D hit)
    {

        // Bullets that hit outside phase 1 are ignored and not destroyed.
        if (hit.gameObject.tag == "Bullet")
        {
            if (Phase == 1)
            {
                thisTrans.position = new Vector3(thisTrans.position.x + Time.deltaTime * 15f, thisTrans.position.y, thisTrans.position.z);
                // Each explosion spawns at the bullet's position, with z lowered by up to 0.1.
                GameObject TheObj = Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0f, 0.1f)), thisTrans.rotation);
                Destroy(hit.gameObject);
                HitGlow = 1f;
                // Health is checked before it is decreased, so a starting Health of 3 takes four
                // hits: three decrements bring it to 0, then the fourth starts phase 2.
                if (Health <= 0f)
                {
                    Phase = 2;
                    thisAudio.Play();
                }
                else
                {
                    Health--;
                }
            }
        }
    }
}

/*
 * Runs a second boss with two flashing renderers, moving through BossPhase. The animator stays
 * frozen until the dialogue object is destroyed. Phase 1 takes hits and tracks health, and defeat
 * moves the camera past EndBoss. Once EndBoss comes within 12 units of the camera, the bar is
 * hidden, an explosion spawns and ParentObj is removed half a second later. Hits change Health in
 * any phase, but the flash only fades in phase 1.
 */
using UnityEngine;

public class MontocleseXarvindoBattleScript : MonoBehaviour
{
    public GameMaster thisGameMaster;
    float HitGFXTimer;
    public MeshRenderer thisRender;
    public MeshRenderer thisRender2;
    public GameObject ExplosionObjShort;
    public Transform EndBoss;
    public Transform GameCameraTrans;
    public GameObject ParentObj;
    public float Health;
    public NewDialogueKeyframe DialogueToWaitFor;
    public Animator BossAnimator;
    public int BossPhase;
    public BossHealthDisplay HealthDisplay;
    public GameObject ExplosionParticleObj;
    public float ExplosionTimer;
    public bool BonusAwarded;
    // Start is called before the first frame update
    void Start()
    {
        // Holds the boss animation still until phase 0 sees the dialogue finish.
        BossAnimator.speed = 0;
        HealthDisplay.gameObject.SetActive(true);
        HealthDisplay.GetInitialHealthValue(Health);
    }

    // Update is called once per frame
    void Update()
    {
        switch (BossPhase)
        {
            case 0:
                if (DialogueToWaitFor == null)
                {
                    BossPhase = 1;
                    BossAnimator.speed = 1;
                }
                break;
            case 1:
                HealthDisplay.TrueHealthValue = Health;
                if (Health <= 0)
                {
                    if (BonusAwarded == false)
                    {
                        thisGameMaster.Score += 5000;
                        BonusAwarded = true;
                    }
                    // Puts the camera's x 12 units behind EndBoss and keeps its y and z. That
                    // makes the proximity check below true in the same frame: with EndBoss at 100
                    // the camera moves to 88, and 100 <= 100 holds.
                    GameCameraTrans.position = new Vector3(EndBoss.position.x - 12, GameCameraTrans.position.y, GameCameraTrans.position.z);
                }
                if (HitGFXTimer > 1)
                {
                    HitGFXTimer -= Time.deltaTime * 16;
                }
                else
                {
                    HitGFXTimer = 1;
                }


                thisRender.material.SetFloat("_Brightness", HitGFXTimer);
                thisRender2.material.SetFloat("_Brightness", HitGFXTimer);
                // Also fires if the camera reaches EndBoss without the boss being defeated, so the
                // boss can end either way.
                if (EndBoss.position.x <= 12 + GameCameraTrans.position.x)
                {
                    HealthDisplay.gameObject.SetActive(false);
                    BossAnimator.speed = 0;

                    GameObject NewExplosion = (GameObject)Instantiate(ExplosionParticleObj, this.transform.position, new Quaternion(0, 0, 0, 0));
                    BossPhase = 2;
                }
                break;
            case 2:
                // Counts time after the death explosion; ParentObj is destroyed once 0.5 s has
                // passed.
                ExplosionTimer += Time.deltaTime;
                if (ExplosionTimer >= 0.5f)
                {
                    Destroy(ParentObj);
                }
                break;
            case 3:
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Bullet")
        {
            // Bullets cost 1 health and give 3 points; Enemy-tagged hits below cost 5 and give 50.
            thisGameMaster.Score += 3;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            thisRender2.material.SetFloat("_Brightness", HitGFXTimer);
            Health--;
            GameObject NewExplosion = (GameObject)Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0, 0.1f)), new Quaternion(0, 0, 0, 0));
            Destroy(hit.gameObject);
        }

        if (hit.gameObject.tag == "Enemy")
        {
            thisGameMaster.Score += 50;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            thisRender2.material.SetFloat("_Brightness", HitGFXTimer);
            Health -= 5;
            GameObject NewExplosion = (GameObject)Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0, 0.1f)), new Quaternion(0,0,0,0));
            Destroy(hit.gameObject);
        }
    }
}

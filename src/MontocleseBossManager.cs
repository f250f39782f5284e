/*
 * Runs a boss fight. Bullet and Enemy triggers cost the boss health, add score, flash its material
 * and spawn explosions. Update waits until DialogueToWaitFor is gone, then shows the health bar
 * and feeds it. At zero health it pays a one-time bonus, hides the bar and moves the camera past
 * the boss.
 */
using UnityEngine;

public class MontocleseBossManager : MonoBehaviour
{
    public int Health;
    private Transform thisTrans;
    public MeshRenderer thisRender;
    /// <summary>
    /// Brightness multiplier: a hit sets it to 4, and it falls 16 per second back to 1, so a flash
    /// lasts about 0.19 s.
    /// </summary>
    float HitGFXTimer;
    public GameObject ExplosionObjShort;

    public Transform CameraTrans;
    public Transform EndOfBoss;
    /// <summary>
    /// Makes the death handling run only once, even though Health can keep falling below zero.
    /// </summary>
    private bool BossEnded;
    private AudioSource thisAudio;

    public GameMaster thisGameMaster;
    public BossHealthDisplay HealthDisplay;
    public GameObject DialogueToWaitFor;
    public bool BossStarted;

    public bool BonusAwarded;
    // Start is called before the first frame update
    void Start()
    {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
        thisAudio = gameObject.GetComponent<AudioSource>();
        thisGameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();

    }

    // Update is called once per frame
    void Update()
    {
        // Unity compares destroyed objects equal to null, so the fight starts once the dialogue
        // object has been destroyed.
        if (DialogueToWaitFor == null)
        {
            if (BossStarted == false)
            {
                HealthDisplay.gameObject.SetActive(true);
                // Gives the bar its starting maximum once, guarded by BossStarted; after that only
                // the current value is updated each frame.
                HealthDisplay.GetInitialHealthValue(Health);
                BossStarted= true;
            }
            HealthDisplay.TrueHealthValue = Health;
            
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

        if (BossEnded == false)
        {
            if (Health <= 0)
            {
                if (BonusAwarded == false)
                {
                    thisGameMaster.Score += 5000;
                    BonusAwarded = true;
                }
                HealthDisplay.gameObject.SetActive(false);
                // Moves the camera so that EndOfBoss sits 12 units ahead of it, the same distance
                // the other scripts use as a trigger.
                CameraTrans.position = new Vector3(EndOfBoss.position.x - 12, EndOfBoss.position.y, EndOfBoss.position.z);
                BossEnded = true;
            }
        }
            

    }

    private void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Bullet")
        {
            thisAudio.Play();
            thisGameMaster.Score += 3;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            Health--;
            // Spawns at the bullet's position with z lowered by a random 0 to 0.1, so stacked
            // explosions differ in depth.
            GameObject NewExplosion = (GameObject)Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0, 0.1f)), thisTrans.rotation);
            Destroy(hit.gameObject);
        }

        // An Enemy-tagged collider does five times the damage of a bullet and is destroyed on
        // contact.
        if (hit.gameObject.tag == "Enemy")
        {
            thisAudio.Play();
            thisGameMaster.Score += 50;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            Health -= 5;
            GameObject NewExplosion = (GameObject)Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0, 0.1f)), thisTrans.rotation);
            Destroy(hit.gameObject);
        }
    }
}

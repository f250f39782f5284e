/*
 * Relays trigger hits on the boss body to XarvindoBossScript. A "Bullet" deals 1 damage for 3
 * points, and an "Enemy" deals 5 damage for 50 points. Either one is destroyed and a short
 * explosion is spawned in its place. Each hit also flashes the material by raising its brightness
 * to 4, which Update decays back to 1.
 */
using UnityEngine;

public class XarvindoBossTarget : MonoBehaviour
{
    public int Health;
    Transform thisTrans;
    public MeshRenderer thisRender;
    float HitGFXTimer;
    public GameObject ExplosionObjShort;
    public Transform CameraTrans, EndOfBoss;
    bool BossEnded;
    AudioSource thisAudio;
    public GameMaster thisGameMaster;
    public XarvindoBossScript MyBoss;

    // Start is called before the first frame update
    void Start()
    {
        thisTrans = gameObject.transform;
        // Looked up by object name, replacing any inspector value.
        CameraTrans = GameObject.Find("Game Camera").transform;
        
        thisAudio = gameObject.GetComponent<AudioSource>();
        thisGameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
    }

    // Update is called once per frame
    void Update()
    {
        if (HitGFXTimer > 1)
        {
            // Falls at 16 per second, so a hit's 4 returns to 1 in about 0.19 s (3 / 16). Once it
            // is at or below 1 it is held at 1.
            HitGFXTimer -= Time.deltaTime * 16;
        }
        else
        {
            HitGFXTimer = 1;
        }

        thisRender.material.SetFloat("_Brightness", HitGFXTimer);
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Bullet")
        {
            thisAudio.Play();
            thisGameMaster.Score += 3;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            MyBoss.XarvindoHit(1);
            // The explosion's z is lowered by a random 0 to 0.1 from the hit object's z.
            GameObject TempObject = Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, (hit.gameObject.transform.position.z - Random.Range(0f, 0.1f))), new Quaternion(0, 0, 0, 0));
            Destroy(hit.gameObject);
        }

        if (hit.gameObject.tag == "Enemy")
        {
            thisAudio.Play();
            thisGameMaster.Score += 50;
            HitGFXTimer = 4;
            thisRender.material.SetFloat("_Brightness", HitGFXTimer);
            MyBoss.XarvindoHit(5);
            GameObject TempObject = Instantiate(ExplosionObjShort, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, (hit.gameObject.transform.position.z - Random.Range(0f, 0.1f))), new Quaternion(0, 0, 0, 0));
            Destroy(hit.gameObject);
        }
    }
}

/*
 * Makes a large ship sink and burn as its parts are destroyed. Each frame it counts the destroyed
 * entries in ShipParts and turns them into a damage level from 0 to 0.5. That level drives the
 * explosion rate, fading explosion volume, brightening of the intact parts, and a sinking, tilting
 * drift.
 */
using UnityEngine;

public class BigShipScript : MonoBehaviour
{
    public GameObject[] ShipParts;
    public Transform thisTrans;
    public bool FallApart;
    public float DestroyedPercentage;
    public float DestroyedValue;

    public Vector2 ExplosionXRange;
    public Vector2 ExplosionYRange;
    public float ExplosionFrequency;
    private float ExplosionTimer;
    public GameObject ExplosionObj;
    public MeshRenderer[] NonExplodingParts;
    public float VolumeDown = 1f;
    // Use this for initialization
    void Start()
    {
        thisTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        DestroyedValue = 0;
        for (int r = 0; r < ShipParts.Length; r++)
        {
            // Destroyed Unity objects compare equal to null, so removed parts are counted here
            // without changing the array.
            if (ShipParts[r] == null)
            {
                DestroyedValue++;
            }
        }
        // Subtracting 0.5 means nothing happens until more than half the parts are gone; e.g. 8 of
        // 10 gone gives 0.8 - 0.5 = 0.3.
        DestroyedPercentage = DestroyedValue / ShipParts.Length - 0.5f;
        if (DestroyedPercentage < 0)
        {
            DestroyedPercentage = 0;
        }
        
        // The three checks stack, so above 0.4 the volume falls by 0.6 per second.
        if (DestroyedPercentage > 0.3f)
        {
            VolumeDown -= Time.deltaTime * 0.2f;
        }
        if (DestroyedPercentage > 0.35f)
        {
            VolumeDown -= Time.deltaTime * 0.2f;
        }
        if (DestroyedPercentage > 0.4f)
        {
            VolumeDown -= Time.deltaTime * 0.2f;
        }
        // At a level of 0.3 the timer gains 12 per second, so an explosion spawns about every
        // twelfth of a second.
        ExplosionTimer += Time.deltaTime * DestroyedPercentage * 40f;
        if (ExplosionTimer >= 1f)
        {
            var CreatedExplosion =
                (GameObject)Instantiate(ExplosionObj,
                    new Vector3(thisTrans.position.x + Random.Range(ExplosionXRange.x, ExplosionXRange.y), thisTrans.position.y + Random.Range(ExplosionYRange.x, ExplosionYRange.y), thisTrans.position.z - 0.1f), thisTrans.rotation);
            CreatedExplosion.GetComponent<AudioSource>().volume = VolumeDown;
            VolumeDown -= Time.deltaTime * 1;


            ExplosionTimer = 0;
            
        }
        
        for (int u = 0; u < NonExplodingParts.Length; u++)
        {
            // Brightness eases towards 1 + 3 × damage, at most 2.5; reading .material gives each
            // renderer its own material instance.
            NonExplodingParts[u].material.SetFloat("_Brightness", Mathf.Lerp(NonExplodingParts[u].material.GetFloat("_Brightness"), 1 + DestroyedPercentage * 3f, Time.deltaTime * 0.5f));
        }

        thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y - Time.deltaTime * DestroyedPercentage * 2.8f, thisTrans.position.z);
        thisTrans.eulerAngles = new Vector3(thisTrans.eulerAngles.x, thisTrans.eulerAngles.y, thisTrans.eulerAngles.z - Time.deltaTime * DestroyedPercentage * 5f);

        // This is reached only when every part is gone (1 - 0.5); the ship then sinks faster,
        // drifts on z and tilts on x.
        if (DestroyedPercentage == 0.5f)
        {
            thisTrans.position = new Vector3(thisTrans.position.x, thisTrans.position.y - Time.deltaTime * DestroyedPercentage * 2.8f, thisTrans.position.z + Time.deltaTime * DestroyedPercentage * 1f);
            thisTrans.eulerAngles = new Vector3(thisTrans.eulerAngles.x + Time.deltaTime * DestroyedPercentage * 5f, thisTrans.eulerAngles.y, thisTrans.eulerAngles.z);
        }
    }
}

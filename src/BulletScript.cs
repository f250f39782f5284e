/*
 * Moves an enemy bullet and removes it when its time runs out or it passes the view. A flat bullet
 * rides under the Game Camera and flies along its local right. A ThreeDee bullet is placed in the
 * background scene at the same spot relative to the background camera. It then homes on Target3D,
 * grows, and is destroyed once close enough, which counts as a Thanatos hit in stage 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletScript : MonoBehaviour
{

    private Transform thisTrans;
    public float MovementSpeed;
    public float Timer = 3f;
    public MeshRenderer thisRender;
    public bool ThreeDee;
    private Vector3 GameToBGLocalPosSave;
    private Quaternion GameToBGLocalRotSave;
    private Vector3 GameToBGLocalScaSave;
    public Transform BackgroundCamera;
    public GameObject EnemyGraphic;
    public GameObject Target3D;
    public float ScaleFactor = 1f;
    public bool ThanatosBoss;
    public float ProximityTo3DToHit = 5f;
    public bool CantHitSpreader;

    public GameObject ExplosionObj;
    private GameMaster GameMasterScript;

    // Use this for initialization
    void Start()
    {
        thisTrans = gameObject.transform;
        thisTrans.parent = GameObject.Find("Game Camera").transform;
        GameMasterScript = GameObject.Find("GameMaster").GetComponent<GameMaster>();

        if (ThreeDee)
        {
            BackgroundCamera = GameObject.FindGameObjectWithTag("CurrentBackgroundCamera").transform;
            // Saving the local pose under the game camera and reapplying it under the background
            // camera keeps the bullet's camera-relative placement; unparenting then leaves it
            // fixed in world space.
            GameToBGLocalPosSave = thisTrans.localPosition;
            GameToBGLocalRotSave = thisTrans.localRotation;
            GameToBGLocalScaSave = thisTrans.localScale;
            thisTrans.parent = BackgroundCamera.transform;
            thisTrans.localPosition = GameToBGLocalPosSave;
            thisTrans.localRotation = GameToBGLocalRotSave;
            thisTrans.localScale = GameToBGLocalScaSave;
            thisTrans.parent = null;
            EnemyGraphic.layer = LayerMask.NameToLayer("Background");
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (!ThreeDee)
        {
            thisTrans.Translate(Vector3.right * MovementSpeed * Time.deltaTime);
        }
        else
        {
            
            if (Target3D != null)
            {
                // Turning towards the target every frame before moving forward makes the bullet
                // home, even on a moving target.
                thisTrans.LookAt(Target3D.transform);
            }
            thisTrans.Translate(Vector3.forward * MovementSpeed * Time.deltaTime);
            // Each axis grows by ScaleFactor per second; e.g. a scale of 1 with a factor of 1
            // reaches 4 after 3 seconds.
            thisTrans.localScale = new Vector3(thisTrans.localScale.x + Time.deltaTime*ScaleFactor, thisTrans.localScale.y + Time.deltaTime*ScaleFactor, thisTrans.localScale.z + Time.deltaTime*ScaleFactor);

            if (Target3D != null)
            {
                if (Vector3.Distance(thisTrans.position, Target3D.transform.position) <= ProximityTo3DToHit)
                {
                    if (ThanatosBoss)
                    {
                       GameObject createdExplo = (GameObject)Instantiate(ExplosionObj,
                            gameObject.transform.position, gameObject.transform.rotation);
                        createdExplo.layer = LayerMask.NameToLayer("Background");
                        createdExplo.transform.parent = null;

                        switch (GameMasterScript.Stage)
                        {
                            case 3:
                                GameObject.FindGameObjectWithTag("ThanatosBossManager").GetComponent<ThanatosBossManager>().ThanatosHit();
                                break;
                        }
                    }
                    // Zeroing the timer makes the check below destroy the bullet in this same
                    // frame.
                    Timer = 0;

                }
            }
        }


        Timer -= Time.deltaTime;
        if (!ThreeDee)
        {
            // The local x is measured from the camera, so this removes flat bullets more than 10.9
            // units to its right.
            if (thisTrans.localPosition.x > 10.9)
            {
                Timer = 0;
            }
        }

        if (Timer <= 0)
        {
            Destroy(gameObject);
        }
    }
}

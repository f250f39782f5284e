/*
 * Lets the crosshair pick up an enemy it overlaps and later release it into the camera's frame.
 * GrabMode cycles through empty, holding and a 1.5 s cooldown during which the crosshair is
 * hidden. OnTriggerStay2D only grabs while empty. Update handles release on the Grab button,
 * player death, and the held enemy vanishing.
 */
using UnityEngine;

public class CrosshairScript : MonoBehaviour {
    // 0 is empty, 1 is holding, 2 is cooldown
    public int GrabMode;
    GameObject GrabbedObj;
    float CooldownTimer;
    public MeshRenderer thisRender;

    public GameObject RigidAdditiveObj;
    GameObject RigidAdditive;
    Transform CameraTrans;

    public PlayerScript thisPlayerScript;

	// Use this for initialization
	void Start () {
        thisRender = gameObject.GetComponent<MeshRenderer>();
        CameraTrans = GameObject.Find("Game Camera").transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Check if it's dead
        if (thisPlayerScript.CurrentlyDead && GrabbedObj != null)
        {
            Destroy(GrabbedObj);
            GrabMode = 2;
            CooldownTimer = 1.5f;
            thisRender.enabled = false;
        }


        // This also catches a held enemy destroyed elsewhere, and every release: the release below
        // nulls GrabbedObj but leaves GrabMode at 1, so the cooldown starts on the next frame.
        if (GrabbedObj == null && GrabMode == 1)
        {
            GrabMode = 2;
            CooldownTimer = 1.5f;
            thisRender.enabled = false;   
        }
	    if (GrabMode == 2)
        {
            CooldownTimer -= Time.deltaTime;
            if (CooldownTimer <= 0)
            {
                GrabMode = 0;
                thisRender.enabled = true;
            }
        }
        if (GrabMode == 1)
        {
            if (Input.GetButtonDown("Grab"))
            {
                // The released enemy is reparented to the camera and given a kinematic
                // Rigidbody2D, so it moves with the view rather than the crosshair.
                GrabbedObj.transform.parent = CameraTrans;
                Rigidbody2D RigidAdditive = GrabbedObj.AddComponent<Rigidbody2D>();
                RigidAdditive.isKinematic = true;
                GrabbedObj.GetComponent<EnemyScript>().GrabbedMode = 2;
                GrabbedObj = null;
            }   
        }
	}
    void OnTriggerStay2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Enemy" && hit.gameObject.GetComponent<EnemyScript>().AllowPickUp)
        {
            if (GrabMode == 0)
            {
                // The enemy is parented to the crosshair and snapped onto it, so it follows the
                // crosshair. It is also handed the crosshair transform.
                GrabbedObj = hit.gameObject;
                hit.gameObject.transform.parent = this.gameObject.transform;
                hit.gameObject.transform.position = this.gameObject.transform.position;
                hit.gameObject.GetComponent<EnemyScript>().GrabbedMode = 1;
                hit.gameObject.GetComponent<EnemyScript>().CrosshairTrans = this.gameObject.transform;
                GrabMode = 1;
            }
            else if (GrabMode == 1)
            {
            }
        }
    }
}

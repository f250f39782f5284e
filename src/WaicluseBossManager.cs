/*
 * Runs the tea-cup boss. Once the camera comes near this object, it shows the health display and
 * reports the cups still needed as health. When enough cups are counted, it pays a one-time bonus
 * and keeps the camera pinned at BossEnd's x.
 */
using UnityEngine;

public class WaicluseBossManager : MonoBehaviour {

    public int TeaCupCount;
    public int TeaCupsToBeat;
    GameObject GameCamera;
    public GameObject BossEnd;
    public Transform CameraTrans;
    public bool BossActive;
    public BossHealthDisplay HealthDisplay;
    public GameMaster thisGameMaster;
    public bool BonusAwarded;

	// Use this for initialization
	void Start ()
    {

        GameCamera = GameObject.Find("Game Camera");

    }
	
	// Update is called once per frame
	void Update () {

		if (this.transform.position.x <= 12 + GameCamera.transform.position.x)
        {

            if (BossActive == false)
            {
                HealthDisplay.gameObject.SetActive(true);
                HealthDisplay.GetInitialHealthValue(TeaCupsToBeat);
                BossActive = true;
            }

        }

        if (BossActive == true)
        {
            // TeaCupCount is not changed here; with TeaCupsToBeat at 3 and a count of 1, the
            // display gets 2.
            HealthDisplay.TrueHealthValue = TeaCupsToBeat - TeaCupCount;
        }

        // This runs every frame once the goal is met, so the camera stays held at BossEnd.
        if (TeaCupCount >= TeaCupsToBeat)
        {

            if (BonusAwarded == false)
            {
                thisGameMaster.Score += 5000;
                BonusAwarded = true;
            }
            HealthDisplay.gameObject.SetActive(false);
            GameCamera.transform.position = new Vector3(BossEnd.transform.position.x, GameCamera.transform.position.y, GameCamera.transform.position.z);
        }


    }
}

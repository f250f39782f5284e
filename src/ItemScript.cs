/*
 * Drives a pickup. Once it comes within 12 units to the right of the game camera, it slides left
 * and attaches to the camera. When the player's CenterOfRoy point comes within DistanceToGrab, it
 * applies its effect once and plays its sound. It then grows and fades out before destroying
 * itself. Extra-life items are removed when GameMode is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemScript : MonoBehaviour {

	public ItemType ThisItem;
	public enum ItemType{PointBonus, ExtraLife, Spreader, HeatSeeking};

	private Transform thisTrans;
	private Transform CameraTrans;
	private Transform CenterOfRoy;

	public bool ParentToGameCamera = true;
	private bool ParentedToGameCamera;

	PlayerScript PlayerScr;
	GameMaster GameMasterScr;

	public float MovementSpeed;
	public bool Grabbed;
	public float DistanceToGrab = 0.5f;

	//The Glow is scaled up when grabbed
	public GameObject OrbObj;
	public GameObject Icon;
	public float OrbFader = 1.0f;

	public int PointValue;

	AudioSource thisAudio;

	// Use this for initialization
	void Start () {
		if (ThisItem == ItemType.ExtraLife) {
			if (PlayerPrefs.GetInt("GameMode") == 0){
				// Destroy takes effect at the end of the frame, so the rest of Start still runs.
				Destroy (this.gameObject);
			}
		}

		thisTrans = transform;
		CameraTrans = GameObject.Find ("Game Camera").transform;
		CenterOfRoy = GameObject.Find ("Game Camera/Player/CenterOfRoy").transform;

		PlayerScr = GameObject.Find ("Game Camera/Player").GetComponent<PlayerScript> ();
		GameMasterScr = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();

		thisAudio = gameObject.GetComponent<AudioSource> ();
	}

	void FixedUpdate () {
		if(Grabbed == false){
			if (thisTrans.position.x <= 12 + CameraTrans.position.x) {
				thisTrans.Translate ((Vector3.left * MovementSpeed) * Time.deltaTime);
				if (ParentToGameCamera == true && ParentedToGameCamera == false) {
					// Parenting once makes the item ride along with the camera from then on, on
					// top of its own leftward drift.
					thisTrans.parent = CameraTrans;
					ParentedToGameCamera = true;
				}
			}
		}
	}


	void GrabbedAnimation(){
		Icon.SetActive (false);

		OrbObj.transform.localScale = new Vector3 (OrbObj.transform.localScale.x + (Time.deltaTime * 3), OrbObj.transform.localScale.y + (Time.deltaTime * 3), OrbObj.transform.localScale.z + (Time.deltaTime * 3));
		// Alpha falls by 2 per second, so from 1.0 the item is gone after about half a second,
		// while its scale grows by 3 per second.
		OrbFader -= Time.deltaTime * 2;
		OrbObj.GetComponent<MeshRenderer> ().material.color = new Color (1, 1, 1, OrbFader);

		if (OrbFader <= 0) {
			Destroy (this.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if (Grabbed == false && PlayerScr.CurrentlyDead == false) {
			// Distance uses only x and y. Setting Grabbed stops the effect from applying again.
			if (Vector2.Distance (thisTrans.position, CenterOfRoy.position) <= DistanceToGrab) {

				switch (ThisItem) {
				case ItemType.Spreader:
					PlayerScr.ItemTimer = 10;
					PlayerScr.ItemSpreader = true;
					Grabbed = true;

					thisAudio.Play ();
					break;
				case ItemType.PointBonus:
					GameMasterScr.Score += PointValue;
					Grabbed = true;

					thisAudio.Play ();
					break;
				case ItemType.ExtraLife:
					GameMasterScr.ArcadeLives += 1;
					Grabbed = true;

					thisAudio.Play ();
					break;
				}
			}
		}

		if (Grabbed == true) {
			GrabbedAnimation ();
		}
	}
}

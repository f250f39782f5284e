using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Enemy lifecycle: waits off screen, activates when the camera's right edge reaches it, runs timed
/// movement stamps, and dies by explosion or by flying into the background. GrabbedMode 1 and 2
/// replace normal movement with held or thrown behaviour.
/// </summary>
public class EnemyScript : MonoBehaviour {

	public int GrabbedMode; //GrabbedMode 0 = off, 1 = being held, 2 = being thrown
	public GameMaster thisGameMaster;
	private bool isChild;
	public bool Invincible;
	public bool AllowPickUp = true, AllowHitFromThrownEnemy = true;
	public Transform CameraTrans;
	private Collider2D thisCollider;
	public bool IsBoss;
	private bool BossDead;
	public bool FlyToBackgroundObject, FlyToActive;
	public GameObject BackgroundObject;
	public Transform BackgroundCamera;
	private Vector3 GameToBGLocalPosSave;
	private Quaternion GameToBGLocalRotSave;
	private Vector3 GameToBGLocalScaSave;
	private Transform[] Bullets;
	public bool Loop;
	private Vector3 InitialPos;
	private Quaternion InitialRot;
	public bool TeaCup;
	public WaicluseBossManager WaicluseBossManage;
	public bool AppearOnLeftFirst;
	private float ThrownRotation;
	private float ThrownTimer = 3.0f;
	public bool HoldGFXRotation;
	private Quaternion InitialGFXRot;

	public float FlyToSpeed = 5.0f;

	public int ComboCount;

	public bool SprayBulletsInstead;

	public GameObject BulletObj;
	public Transform BulletSpawnPoint;
	public Transform BulletSpawnPointSpreaderA;
	public Transform BulletSpawnPointSpreaderB;
	public Transform CrosshairTrans; //we need the crosshair trans to get the full pos of the crosshair

	[System.Serializable]
	public class BulletStamp{

		public float TimeStamp;
		public GameObject BulletObject;
		public bool ResetRotation; //enemy rotation reset before shooting. useful for spread shots
	}

	public BulletStamp[] BulletStamps;

	[System.Serializable]
	public class MovementStamp{

		public float Duration; //duration of timestamp before moving on, abt like timeline
		public float Speed; //how fast for this stamp
		public float RotationSpeed; //how much enemy will rotate during this stamp. 0 to be still
		public bool EaseInSpeed; //ease in speed to create that slow down effect when transitioning between stamps with different stamps
		public bool EaseInRotSpeed; //same but for rotatiosn
	}	

	public MovementStamp[] MovementStamps;

	//screen edge the spawner will spawn from
	[System.Serializable]
	public enum ScreenEdge{Right, Left, Up, Down};
	public ScreenEdge FromScreenEdge;
	public bool disableBrightnessControl;
	public bool DontChildToCamera;
	public bool DisableInRelaxed;

	public float BulletTimer;
	private int Phase; //on screen, waiting for initial bullets and shooting...
	private int MovementPhase;
	private float MovementTimer;
	public float Speed;

	private int BulletPhase;

	public float Health;
	private MeshRenderer thisRender;
	private float HitGFXTimer;
	public bool LessIntenseHitFlash;
	public GameObject ExplosionObj, ExplosionObjShort;


	private bool GrabbedModeDisabledBullets;


	public float MaxGrabbedHits = 3.0f;
	public Transform[] MultipleExplosionsTrans;

	private AudioSource thisAudio;
	public GameObject EnemyGraphic;
	public bool EnableGraphicsAtStart;


	// Use this for initialization
	void Start () {

		// Relaxed difficulty is level 0. Destroy only takes effect at frame end, so the rest of
		// Start still runs on this object.
		if (PlayerPrefs.GetInt ("DifficultyLevel") == 0 && DisableInRelaxed) {
			Destroy (gameObject);
		}
			
		if (!Invincible) {
			// Collider stays off until the enemy comes on screen, so it can't be hit while waiting
			// off camera. Invincible enemies never get thisCollider assigned.
			thisCollider = gameObject.GetComponent<Collider2D> (); //no need for collider if it's invincible, turn it off to save resources

			thisCollider.enabled = false;

		}

		// A child of another enemy skips its own movement stamps and rides along with its parent.
		if (transform.parent != null && transform.parent.tag == "Enemy") {
			isChild = true;
		}

		// World rotation, so HoldGFXRotation keeps the graphic upright even while the body
		// rotates.
		InitialGFXRot = EnemyGraphic.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {

		// Hit flash lasts until the timer runs out, then brightness goes back to 1.
		if (HitGFXTimer > 0.0f) {
			HitGFXTimer -= Time.deltaTime;
		} else {
			HitGFXTimer = 0.0f;

			if (!disableBrightnessControl && thisRender != null) {
				thisRender.material.SetFloat ("_Brightness", 1.0f);
			}
		}

		if (HoldGFXRotation) {
			EnemyGraphic.transform.rotation = InitialGFXRot; //probably not the most efficient way to do this but works for now
		}

	}

	void FixedUpdate(){

		if (FlyToActive) {
			// Uses Time.deltaTime inside FixedUpdate, which Unity returns as the fixed step here.
			transform.position = Vector3.MoveTowards (transform.position, BackgroundObject.transform.position, Time.deltaTime * FlyToSpeed);
			// Scale grows 20 units per second on every axis. At a 0.02 step that is +0.4 per tick,
			// so the enemy looks like it is nearing the background.
			transform.localScale = new Vector3 (transform.localScale.x + Time.deltaTime * 20.0f, transform.localScale.y + Time.deltaTime * 20.0f, transform.localScale.z + Time.deltaTime * 20.0f);
			// The 15-unit threshold ends the flight before the objects overlap. Kill count and
			// TeaCup count are bumped exactly once because the object is destroyed in the same
			// step.
			if (Vector3.Distance (transform.position, BackgroundObject.transform.position) <= 15.0f) {

				GameObject bs1 = (GameObject)Instantiate (ExplosionObj, transform.position, transform.rotation);
				for (int i = 0; i < MultipleExplosionsTrans.Length; i++) {

					GameObject m1 = (GameObject)Instantiate (ExplosionObj, MultipleExplosionsTrans [i].position, MultipleExplosionsTrans [i].rotation);
				}
				bs1.transform.localScale = transform.localScale;
				// Background layer, so the explosion renders with the background camera instead of
				// the game camera.
				bs1.layer = LayerMask.NameToLayer ("Background");

				if (TeaCup) {
					WaicluseBossManage.TeaCupCount++;
				}

				thisGameMaster.AddEnemyToKillCount ();
				Destroy (gameObject);
			}

		} else {

			if (!BossDead) {

				if (GrabbedMode == 0) { //state test, put grabbed stuff after

					switch (Phase) {
					case 0: //wait for next screen or appear from side

						switch (FromScreenEdge) {

						case ScreenEdge.Right:
							// Activation happens when the enemy is within 12 units right of the
							// camera, i.e. just inside the visible edge. Only Right is handled, so
							// enemies set to other edges stay in phase 0.
							if (transform.position.x <= 12.0f + CameraTrans.position.x) {
								if (!isChild && !DontChildToCamera) {
									// Parenting to the camera makes movement stamps relative to
									// the scrolling view.
									transform.parent = CameraTrans; //unneeded to find a couple of calculations necessary to put object into movement at cam's location
								}

								if (!Invincible) {
									thisCollider.enabled = true; //no need for collider if invincible
								}

								// Bullet children are enabled only now, so nothing fires from off
								// screen.
								foreach (Transform t in this.transform){

									if (t.CompareTag ("EnemyBullet")) {
										t.gameObject.SetActive (true);
									}
								}

								// Local pose saved after parenting, so Loop restarts relative to
								// the camera.
								InitialPos = transform.localPosition;
								InitialRot = transform.localRotation;

								thisGameMaster.AddEnemyToCount ();

								// thisRender and thisAudio are only set here. Hit and grab code
								// that uses them assumes Phase is already past 0.
								thisRender = EnemyGraphic.GetComponent<MeshRenderer> ();
								thisAudio = gameObject.GetComponent<AudioSource> ();


								Phase = 1;

								if (EnableGraphicsAtStart) {
									EnemyGraphic.SetActive (true);
								}

								// Mirrors x about the camera: x=cam+12 becomes cam-12. Done after
								// the pose save, so a looping enemy resets to the right side.
								if (AppearOnLeftFirst) { //only appearing after assigning that explosion check pls, not before
									transform.position = new Vector3 (transform.position.x - (transform.position.x - CameraTrans.position.x) * 2.0f, transform.position.y, transform.position.z);
								}

							}
							break;

						case ScreenEdge.Left:
							break;

						case ScreenEdge.Up:
							break;

						case ScreenEdge.Down:
							break;
						}

						break;

					case 1: //on screen, standby

						BulletTimer += Time.deltaTime;

						//setup movement
						if (!isChild) {

							MovementTimer += Time.deltaTime;

							// At most one stamp advances per tick, and leftover time is dropped.
							// Duration 0 still lasts one tick.
							if (MovementTimer >= MovementStamps [MovementPhase].Duration) {
								MovementPhase++;
								MovementTimer = 0.0f;
							}

							// Checked after the increment so MovementPhase never indexes past the
							// array. An empty MovementStamps array throws at the Duration check
							// instead.
							if (MovementPhase >= MovementStamps.Length) {
								if (!Loop) {
									Destroy (this.gameObject);
								} else {
									transform.localPosition = InitialPos;
									transform.localRotation = InitialRot;
									MovementTimer = 0.0f;
									MovementPhase = 0;
									BulletTimer = 0.0f;
								}

							} else {

								if (MovementStamps [MovementPhase].Speed != 0.0f) {
									// Positive Speed moves left in local space, so rotation steers
									// the path.
									transform.Translate (Vector3.left * MovementStamps [MovementPhase].Speed * Time.deltaTime);
								}
							

								if (MovementStamps [MovementPhase].RotationSpeed != 0.0f) {

									transform.Rotate (Vector3.forward * MovementStamps [MovementPhase].RotationSpeed * Time.deltaTime);

								}

							}
						}


						break;
					}
				}

				if (GrabbedMode == 1) {

					if (!GrabbedModeDisabledBullets) {
						// Bullet children are removed only once per grab, guarded by the flag.
						foreach (Transform t in this.transform) { //must be disabled before spawned rotation change to avoid funky bullets
							if (t.CompareTag ("EnemyBullet")) {
								Destroy (t.gameObject);
							}
						}
						GrabbedModeDisabledBullets = true;
					}

					//visually show enemy is being held
					thisRender.transform.eulerAngles = new Vector3 (thisRender.transform.eulerAngles.x, thisRender.transform.eulerAngles.y, thisRender.transform.eulerAngles.z + Time.deltaTime * 400.0f);


					thisRender.transform.localPosition = new Vector3 (thisRender.transform.localPosition.x, thisRender.transform.localPosition.y, 0.05f);

					// Layer 0 (Default) takes the enemy out of its usual collision layer.
					gameObject.layer = 0; //so as to avoid enemy picking up bullets and being invincible B))))))) isn't smth on my end...

				}
					

				if (GrabbedMode == 2) {

					gameObject.layer = 0; //so as to avoid enemy picking up bullets and being invincible B))))))) isn't smth on my end...

					//reset their rotation
					transform.rotation = Quaternion.identity;

					// Thrown enemies travel right at 15 units per second.
					transform.Translate (Vector3.right * 15.0f * Time.deltaTime);

					//visually show enemy is being thrown
					thisRender.transform.eulerAngles = new Vector3 (thisRender.transform.eulerAngles.x, thisRender.transform.eulerAngles.y, thisRender.transform.eulerAngles.z + Time.deltaTime * 1080.0f);

					// ThrownTimer starts at 3 seconds. When it runs out, an explosion spawns and
					// the combo is reported, then Health 0 triggers the death branch below in the
					// same tick.
					ThrownTimer-= Time.deltaTime;

					if (ThrownTimer < 0.0f){
						//on timer, so destroy themselves
						Health = 0.0f;

						GameObject bs1 = (GameObject)Instantiate (ExplosionObj, transform.position, transform.rotation);

						thisGameMaster.ComboFinished (ComboCount);
					}

					// Compares a camera-local x with the camera's world x. This works as a
					// right-edge bound only while the camera is near the origin.
					if (transform.localPosition.x > 11.0f + CameraTrans.position.x) { //consider if other objects also thrown like barrels
						Health = 0.0f;
					}
				}
					
				// Bosses only get flagged. Their death handling and scoring happen elsewhere, and
				// BossDead stops all further updates here.
				if (Health <= 0.0f) {

					if (IsBoss) {
						BossDead = true;
					}

					if (!Invincible) {

						if (!IsBoss) {

							if (!FlyToBackgroundObject) {
								GameObject bs1 = (GameObject)Instantiate (ExplosionObj, transform.position, transform.rotation);

								for (int i = 0; i < MultipleExplosionsTrans.Length; i++) {

									GameObject m1 = (GameObject)Instantiate (ExplosionObj, MultipleExplosionsTrans [i].position, MultipleExplosionsTrans [i].rotation);
								}

								thisGameMaster.AddEnemyToKillCount ();

								Destroy (this.gameObject);
							} else {
								Debug.Log ("beep?");
								FlyToActive = true;
								// Unparenting lets the enemy stop scrolling with the camera while
								// it flies to the background.
								transform.parent = null;
							}


						}

					}

				}


			}

		}

	}


	void OnTriggerEnter2D(Collider2D hit){ //OF COURSE IT NEEDS 2D BECAUSE 3D GENERAL COLL IS FOR NAERBY CHECKZ

		if (!Invincible) {

			if (hit.gameObject.tag == "Bullet") { //to action bullets for grab they need to have an invisible collider and enabler

				//therefore spreader enemies being bulleted start up the main bullet spawner

				if (GrabbedMode == 0) {

					// Hits before activation are ignored, because thisRender and thisAudio are not
					// set yet.
					if (Phase > 0) {

						thisAudio.Play ();

						if (!LessIntenseHitFlash) {
							thisRender.material.SetFloat ("_Brightness", 4.0f);
						} else {
							thisRender.material.SetFloat ("_Brightness", 1.9f);
						}
						HitGFXTimer = 0.02f;

						Health -= 1;

						if(!SprayBulletsInstead){

							GameObject bs1 = (GameObject)Instantiate (ExplosionObjShort, new Vector3 (hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range (0.0f, 0.1f)), transform.rotation);
							Destroy (hit.gameObject);
						}
						else {

							// Bullets that spreaders spawn are flagged, so they can't re-trigger a
							// spreader and loop forever. A flagged bullet passes through without
							// being destroyed.
							if (!hit.gameObject.GetComponent<BulletScript> ().CantHitSpreader) { //now for spreader enemies, affected only by front facing bullets

								if (BulletSpawnPointSpreaderA != null) {
									GameObject bs1 = (GameObject)Instantiate (BulletObj, BulletSpawnPointSpreaderA.position, BulletSpawnPointSpreaderA.rotation);
									bs1.GetComponent<BulletScript> ().CantHitSpreader = true; //must not allow these ones or else infinite
								}

								if (BulletSpawnPointSpreaderB != null) {
									GameObject bs2 = (GameObject)Instantiate (BulletObj, BulletSpawnPointSpreaderB.position, BulletSpawnPointSpreaderB.rotation);
									bs2.GetComponent<BulletScript> ().CantHitSpreader = true;
								}

								if (BulletSpawnPoint != null) {
									GameObject bs3 = (GameObject)Instantiate (BulletObj, BulletSpawnPoint.position, BulletSpawnPoint.rotation);
									bs3.GetComponent<BulletScript> ().CantHitSpreader = true;
								}

								Destroy (hit.gameObject);

							}


						}

						if (Health <= 0.0f) {



							if (!IsBoss) {//anti-side effects check


								if (!FlyToBackgroundObject) {
									GameObject bs1 = (GameObject)Instantiate (ExplosionObj, transform.position, transform.rotation);

									for (int i = 0; i < MultipleExplosionsTrans.Length; i++) {
										GameObject m1 = (GameObject)Instantiate (ExplosionObj, MultipleExplosionsTrans [i].position, MultipleExplosionsTrans [i].rotation);
									}

									thisGameMaster.AddEnemyToKillCount ();

									Destroy (this.gameObject);
								} else if (!FlyToActive) {
									FlyToActive = true;

									// The local pose is copied under the background camera, so the
									// enemy appears at the same framing in the background view. It
									// is then unparented, keeping that world pose.
									GameToBGLocalPosSave = transform.localPosition;
									GameToBGLocalRotSave = transform.localRotation;
									GameToBGLocalScaSave = transform.localScale;

									transform.parent = BackgroundCamera.transform;

									transform.localPosition = GameToBGLocalPosSave;
									transform.localRotation = GameToBGLocalRotSave;
									transform.localScale = GameToBGLocalScaSave;

									transform.parent = null;

									EnemyGraphic.layer = LayerMask.NameToLayer ("Background");
								}


							} else { //is a boss and they're dead
								if (!BossDead) {

									thisGameMaster.Score += 5;
									BossDead = true;

								}
							}


						} else {
							if (!BossDead) { //if boss then it's done somewhere else in thr boss script

								// A non-lethal hit scores 3. A kill scores nothing here beyond the
								// kill count, and the first boss-killing hit scores 5.
								thisGameMaster.Score += 3;


							}

						}

					}


				} else if (SprayBulletsInstead) { //the side effects of using a spreader is that grabbed move through this nuisance




					Health -= 1;


					if (Health > 0.0f) {

						if (!hit.gameObject.GetComponent<BulletScript> ().CantHitSpreader) { //now for spreader enemies, affected only by front facing bullets

							if (BulletSpawnPointSpreaderA != null) {
								GameObject bs1 = (GameObject)Instantiate (BulletObj, BulletSpawnPointSpreaderA.position, BulletSpawnPointSpreaderA.rotation);
								bs1.GetComponent<BulletScript> ().CantHitSpreader = true; //must not allow these ones or else infinite
							}

							if (BulletSpawnPointSpreaderB != null) {
								GameObject bs2 = (GameObject)Instantiate (BulletObj, BulletSpawnPointSpreaderB.position, BulletSpawnPointSpreaderB.rotation);
								bs2.GetComponent<BulletScript> ().CantHitSpreader = true;
							}

							if (BulletSpawnPoint != null) {
								GameObject bs3 = (GameObject)Instantiate (BulletObj, BulletSpawnPoint.position, BulletSpawnPoint.rotation);
								bs3.GetComponent<BulletScript> ().CantHitSpreader = true;
							}

							Destroy (hit.gameObject);

						}

					}

				}

			}

			if (hit.gameObject.tag == "Enemy") {

				if (GrabbedMode == 1) { //we have grabbed enemy

					// Caps remaining grab hits at current health. With health 2 and MaxGrabbedHits
					// 3, the cap becomes 2.
					if (Health < MaxGrabbedHits) {
						MaxGrabbedHits = Health; //just had to do this, declare first as the lowest health they can have
					}

					if (hit.gameObject.GetComponent<EnemyScript> ().AllowHitFromThrownEnemy) {
						hit.gameObject.GetComponent<EnemyScript> ().Health = 0.0f;
						MaxGrabbedHits -= 1; //each hit from thrown lowers it

						ComboCount++;
						// Held-enemy combo scores 10·n²: the 1st, 2nd and 3rd hits give 10, 40 and
						// 90.
						thisGameMaster.Score += ComboCount * ComboCount * 10;

						if (MaxGrabbedHits <= 0.0f) {
							Health = 0.0f;
						}
					}

				}

				if (GrabbedMode == 2) { //ie we are a thrown enemy
					if (hit.gameObject.GetComponent<EnemyScript> ().AllowHitFromThrownEnemy) {
						hit.gameObject.GetComponent<EnemyScript> ().Health = 0.0f;
					} else {
						hit.gameObject.GetComponent<EnemyScript> ().Health -= 5.0f; //just damages instead
					}


					ComboCount++;
					// Thrown combo scores 25·n² and counts even when the target only takes 5
					// damage.
					thisGameMaster.Score += ComboCount * ComboCount * 25;
				}

			}


			if (hit.gameObject.tag == "EnemyBullet") {
				// Takes four enemy-bullet hits to remove one health point.
				Health -= 0.25f;
			}
		}
	}

	void EnemyShotFilter(){

	}
}

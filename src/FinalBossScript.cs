/*
 * Runs two independent state machines each frame. BossPhase picks one of three anchors that the
 * background camera eases toward, and sets the camera angle, player 3D fields, collision sphere
 * and moon to match; this class never changes BossPhase. CastlePhase waits for the topple marker
 * to come within 12 units of the game camera, then drops the castle and destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalBossScript : MonoBehaviour {

	public int BossPhase;

	public Transform BackgroundCamera;
	public Transform OuterEdgeAnimationCenter;
	public Transform ShootingThanatosAnimationCenter;
	public Transform OnGroundAnimationCenter;
	public GameObject ThanatosCenter;
	public GameObject AutoAimCrosshair;

	public TiltedCameraManager camManager;
	public GameObject ThanatosCollisionSphere;

	public PlayerScript PlayerScr;

	public int CastlePhase;
	public Transform CastleTrans;
	public Transform CastleToppleTrans;
	public float CastleDropSpeed;

	public Transform GameCameraTrans;

	public Transform[] ThanatosBulletSprays1;
	float BulletSprayTimer;
	public GameObject ThanatosBullet1;

	public GameObject ClownpieceMoon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (BossPhase) {

		case 0:

			// A lerp factor of deltaTime times 5 closes about 8% of the remaining gap per frame at
			// 60 fps, so the camera slows near the anchor and never lands on it exactly.
			BackgroundCamera.position = Vector3.Lerp (BackgroundCamera.position, OuterEdgeAnimationCenter.position, Time.deltaTime * 5.0f);
			BackgroundCamera.rotation = Quaternion.Lerp (BackgroundCamera.rotation, OuterEdgeAnimationCenter.rotation, Time.deltaTime * 5.0f);

			camManager.CurrentAngle = 0;
			PlayerScr.ThreeDee = false;

			ThanatosCollisionSphere.SetActive (false);

			ClownpieceMoon.SetActive (false);

			break;

		case 1:
			
			BackgroundCamera.position = Vector3.Lerp (BackgroundCamera.position, ShootingThanatosAnimationCenter.position, Time.deltaTime * 5.0f);
			BackgroundCamera.rotation = Quaternion.Lerp (BackgroundCamera.rotation, ShootingThanatosAnimationCenter.rotation, Time.deltaTime * 5.0f);

			camManager.CurrentAngle = 1;
			PlayerScr.ThreeDee = false;

			float dist = Vector3.Distance (BackgroundCamera.position, ShootingThanatosAnimationCenter.position);
			// Within 8 units the timer starts banking time, so the first volley at 1.75 units can
			// fire at once.
			if (dist <= 8.0f){
				ThanatosCollisionSphere.SetActive (true);

				BulletSprayTimer += Time.deltaTime;

				if(dist <= 1.75f) {
					ClownpieceMoon.SetActive (true);

					if(BulletSprayTimer > 0.05f){
						for (int i = 0; i < ThanatosBulletSprays1.Length; i++) {
							GameObject T_Bullets = (GameObject)Instantiate (ThanatosBullet1, ThanatosBulletSprays1 [i].position, ThanatosBulletSprays1 [i].rotation);
						}
						BulletSprayTimer = 0.0f;

					}
				}

			}

			break;

		case 2:

			// A factor of 0.1 makes this approach fifty times slower than in the other phases.
			BackgroundCamera.position = Vector3.Lerp (BackgroundCamera.position, OnGroundAnimationCenter.position, Time.deltaTime * 0.1f);
			BackgroundCamera.rotation = Quaternion.Lerp (BackgroundCamera.rotation, OnGroundAnimationCenter.rotation, Time.deltaTime * 0.1f);

			camManager.CurrentAngle = 0;
			PlayerScr.AutoTarget3DObject = ThanatosCenter;
			PlayerScr.AutoTarget3DCrosshair = AutoAimCrosshair;
			ThanatosCollisionSphere.SetActive (false);

			ClownpieceMoon.SetActive (false);

			break;
		}


		//castle stuff
		switch (CastlePhase) {
		case 0:

			if (CastleToppleTrans.position.x <= 12.0f + GameCameraTrans.position.x) {
				Destroy (CastleToppleTrans.gameObject); //no more toppling of save point, so no updates needed on it
				CastlePhase = 1;
			}

			break;

		case 1:

			// The per-frame drop grows by each frame's deltaTime but is not itself scaled by time,
			// so the fall keeps speeding up.
			CastleDropSpeed += Time.deltaTime;
			CastleTrans.position = new Vector3 (CastleTrans.position.x, CastleTrans.position.y - CastleDropSpeed, CastleTrans.position.z);

			if (CastleTrans.position.y <= -250.0f) {
				Destroy (CastleTrans.gameObject);
				CastlePhase = 2;
			}

			break;
		}
	}
}

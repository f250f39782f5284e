/*
 * Controls the player character. Each frame that is not paused, Update runs the item timer and
 * swaps between the 2D and 3D models. While the player is alive, it also handles invincibility,
 * slow movement, clamped movement, the dialogue lock, plate tilt animation, the crosshair and
 * firing. While dead, it counts down to a respawn. FireBullet spawns the shots and is only called
 * from Update's fire handling. HitEnemy is public and kills the player, then hands the life loss
 * to GameMaster. It shares CurrentlyDead, DeathTimer and InvincibilityTimer with Update, which
 * reads them to run the death and respawn cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
	private Transform thisTrans;
	public float MovementSpeed;
	/// <summary>
	/// Counts how long Fire has been held. It is reset to 0 on each press and after each automatic
	/// shot.
	/// </summary>
	private float ShotTimer;
	/// <summary>
	/// Seconds between automatic shots while Fire is held.
	/// </summary>
	public float ShotRapidRate;
	public GameObject BulletObj;
	public GameObject BulletObj3D;
	public Transform BulletSpawnPoint;
	public Transform BulletSpawnPoint3D;
	public Transform BulletSpawnPointSpreaderA;
	public Transform BulletSpawnPointSpreaderB;
	/// <summary>
	/// When false, the player is pulled toward DialogueAttentionPosition, the HUD is hidden, the
	/// crosshair is hidden, FireReAllowTimer is pinned, and HitEnemy does nothing.
	/// </summary>
	public bool FireAllowed = true;
	public Texture2D[] ShotFiredFrames;
	public GameObject ShotFiredObj;
	private MeshRenderer ShotFiredRender;
	public MeshRenderer RoyRender;
	/// <summary>
	/// Muzzle flash lifetime. It is set to 0.05 per shot; frame 0 shows first, then frame 1 once
	/// 0.025 or less remains, and the flash hides at 0.
	/// </summary>
	private float ShotFiredTimer;
	private AudioSource thisAudio;
	public GameObject Crosshair;
	private CrosshairScript thisCrosshairScript;
	/// <summary>
	/// Respawn countdown set by HitEnemy. It is 2.5 seconds normally and 20000 seconds when
	/// ArcadeLives is below 1.
	/// </summary>
	private float DeathTimer;
	public bool CurrentlyDead;
	public GameObject ExplosionObj;
	/// <summary>
	/// Forced to 2 on every dead frame, so it only starts running down after the respawn.
	/// </summary>
	private float InvincibilityTimer;
	/// <summary>
	/// Used for every channel of the barrier tint. While protected it is 0.75 times the remaining
	/// time, for example 1.5 at 2 seconds and 0.75 at 1 second. Once the timer expires it becomes 1
	/// and the barrier is hidden.
	/// </summary>
	private float InvincibilityFlashAmount;
	public bool ThreeDee;
	public GameObject Roy2D;
	public GameObject Roy3D;
	public bool AutoTarget3DBulletsInCenter;
	public GameObject AutoTarget3DObject;
	
	public GameObject AutoTarget3DCrosshair;
	public GameObject NotAimed3DCrosshair;
	
	public AudioSource RespawnSound;
	
	//Animation junk
	public Transform RoyModel;
	private float MovementSpriteTiltA;
	private float MovementSpriteTiltB;
	
	public Transform PlateObj;
	public Transform PlateCenter;
	public Transform PlateLeft;
	public Transform PlateRight;
	
	public Texture2D RoyCenter;
	public Texture2D RoyLeft;
	public Texture2D RoyRight;
	
	public bool ItemSpreader;
	/// <summary>
	/// Seconds of spreader fire left. When it reaches 0 or below, Update zeroes it and clears
	/// ItemSpreader.
	/// </summary>
	public float ItemTimer;
	public GameObject RoyParentObj;
	
	public GameMaster thisGameMaster;
	public CircleCollider2D thisCollider;
	
	public Vector2 DialogueAttentionPosition;
	public Transform Fake3DFocus;
	
	public bool DisablePlateControl;
	
	public GameObject ScoreDisplay;
	public GameObject LivesDisplay;
	/// <summary>
	/// Held at 0.1 while firing is disallowed and counted down afterwards, so FireBullet stays
	/// blocked for about 0.1 seconds after FireAllowed turns true.
	/// </summary>
	public float FireReAllowTimer;
	public TextureSwapAnimatorNew GlitchRoyScript;
	public GameObject HitBoxDisplay;
	public MeshRenderer InvincibilityBarrier;
	public GameObject InvincibilityBarrierObj;

	public PauseScript PauseScr;

	/// <summary>
	/// Caches components used every frame. ShotFiredObj and Crosshair must be assigned before this
	/// runs, or the GetComponent calls fail.
	/// </summary>
	void Start ()
	{
		thisTrans = this.gameObject.transform;
		ShotFiredRender = ShotFiredObj.GetComponent <MeshRenderer> ();
		thisAudio = this.gameObject.GetComponent <AudioSource> ();
		thisCrosshairScript = Crosshair.GetComponent <CrosshairScript> ();
	}
	
	/// <summary>
	/// Fires only if GlitchRoyScript is disabled, FireAllowed is true and FireReAllowTimer has
	/// reached 0. In 2D it spawns one bullet at BulletSpawnPoint, plus two more at the spreader
	/// points while ItemSpreader is set. In 3D it spawns one 3D bullet using the player's rotation.
	/// </summary>
	void FireBullet ()
	{
		if(!GlitchRoyScript.enabled)
		{
			if(FireAllowed)
			{
				if(FireReAllowTimer <= 0)
				{
					if(!ThreeDee)
					{
						if(ItemSpreader)
						{
							GameObject ShotSpreader1 = Instantiate (BulletObj, BulletSpawnPointSpreaderA.position, BulletSpawnPointSpreaderA.rotation) as GameObject;
							GameObject ShotSpreader2 = Instantiate (BulletObj, BulletSpawnPointSpreaderB.position, BulletSpawnPointSpreaderB.rotation) as GameObject;
							GameObject ShotNormal = Instantiate (BulletObj, BulletSpawnPoint.position, BulletSpawnPoint.rotation) as GameObject;
						}
						else
						{
							GameObject ShotNormal = Instantiate (BulletObj, BulletSpawnPoint.position, BulletSpawnPoint.rotation) as GameObject;
						}
					}
					else
					{
						GameObject ShotNormal3D = Instantiate (BulletObj3D, BulletSpawnPoint3D.position, thisTrans.rotation) as GameObject;
						
						if(AutoTarget3DBulletsInCenter)
						{
							// Auto-targeting applies only when local x lies strictly between -5.25
							// and 5.25. Outside that band the not-aimed crosshair is shown and
							// Target3D is left unset here.
							if(thisTrans.localPosition.x > -5.25f && thisTrans.localPosition.x < 5.25f)
							{
								AutoTarget3DCrosshair.SetActive (true);
								NotAimed3DCrosshair.SetActive (false);
								
								ShotNormal3D.GetComponent<BulletScript>().Target3D = AutoTarget3DObject;
							}
							else
							{
								AutoTarget3DCrosshair.SetActive (false);
								NotAimed3DCrosshair.SetActive (true);
							}
						}
					}
					
					// The flash restarts on every shot, but its object is only shown in 2D.
					ShotFiredTimer = 0.05f;
					
					if(!ThreeDee)
					{
						ShotFiredRender.material.mainTexture = ShotFiredFrames[0];
						ShotFiredObj.SetActive (true);
					}
					
					thisAudio.Play ();
				}
			}
		}
	}
		
	/// <summary>
	/// Nothing here runs while PauseScr reports a pause. With no PauseScr assigned, the player
	/// always updates.
	/// </summary>
	void Update ()
	{
		bool Continue = false;
		
		if(PauseScr == null)
		{
			Continue = true;
		}
		else
		{
			if(!PauseScr.IsPaused)
			{
				Continue = true;
			}
		}
		if(Continue)
		{
			if(ItemTimer > 0)
			{
				ItemTimer -= Time.deltaTime;
			}
			else
			{
				ItemTimer = 0f;
				ItemSpreader = false;
			}
			
			// The models are toggled every frame, so flipping ThreeDee at runtime switches the
			// view on the next frame.
			if(!ThreeDee)
			{
				Roy2D.SetActive (true);
				Roy3D.SetActive (false);
			}
			else
			{
				Roy2D.SetActive (false);
				Roy3D.SetActive (true);
				Roy3D.transform.LookAt (Fake3DFocus);
			}
			
			if(!CurrentlyDead)
			{
				// The collider is enabled while alive and disabled in the dead branch, so the
				// player cannot be hit while waiting to respawn.
				thisCollider.enabled = true;
				
				//Invincibility Frame
				if(InvincibilityTimer > 0f)
				{
					InvincibilityTimer -= Time.deltaTime;
					InvincibilityBarrierObj.SetActive (true);
					InvincibilityFlashAmount = InvincibilityTimer * 0.75f;
				}
				else
				{
					InvincibilityFlashAmount = 1f;
					InvincibilityTimer = 0f;
					InvincibilityBarrierObj.SetActive (false);
				}
				
				//Movement slow in effect
				if(Input.GetButton ("Slow"))
				{
					MovementSpeed = 4.5f;
					HitBoxDisplay.SetActive (true);
				}
				else
				{
					MovementSpeed = 6.75f;
					HitBoxDisplay.SetActive (false);
				}
				
				//Movement
				if(Input.GetAxis ("Horizontal") > 0.2f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x + (MovementSpeed * Time.deltaTime), thisTrans.localPosition.y, thisTrans.localPosition.z);
				}
				if(Input.GetAxis ("Horizontal") < -0.2f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x + (-MovementSpeed * Time.deltaTime), thisTrans.localPosition.y, thisTrans.localPosition.z);
				}
				if(Input.GetAxis ("Vertical") > 0.2f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x, thisTrans.localPosition.y + (MovementSpeed * Time.deltaTime), thisTrans.localPosition.z);
				}
				if(Input.GetAxis ("Vertical") < -0.2f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x, thisTrans.localPosition.y + (-MovementSpeed * Time.deltaTime), thisTrans.localPosition.z);
				}
				
				//Movement limits
				if(thisTrans.localPosition.y < -5.20f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x, -5.20f, thisTrans.localPosition.z);
				}
				if(thisTrans.localPosition.y > 5.20f)
				{
					thisTrans.localPosition = new Vector3 (thisTrans.localPosition.x, 5.20f, thisTrans.localPosition.z);
				}
				if(thisTrans.localPosition.x < -10f)
				{
					thisTrans.localPosition = new Vector3 (-10f, thisTrans.localPosition.y, thisTrans.localPosition.z);
				}
				if(thisTrans.localPosition.x > 10f)
				{
					thisTrans.localPosition = new Vector3 (10f, thisTrans.localPosition.y, thisTrans.localPosition.z);
				}
				
				//Disable fire
				if(!FireAllowed)
				{
					FireReAllowTimer = 0.1f;
					thisTrans.localPosition = new Vector3 (Mathf.Lerp (thisTrans.localPosition.x, DialogueAttentionPosition.x, Time.deltaTime * 5.5f), Mathf.Lerp (thisTrans.localPosition.y, DialogueAttentionPosition.y, Time.deltaTime * 5.5f), thisTrans.localPosition.z);
					
					ScoreDisplay.SetActive (false);
					LivesDisplay.SetActive (false);
				}
				else
				{
					if(FireReAllowTimer > 0f)
					{
						FireReAllowTimer -= Time.deltaTime;
					}
					
					ScoreDisplay.SetActive (true);
					
					// The lives display is only switched on in arcade mode with a GameMaster
					// assigned.
					if(thisGameMaster != null)
					{
						if(thisGameMaster.ArcadeMode)
						{
							LivesDisplay.SetActive (true);
						}
					}
				}
				
				//Movement animation
				if(!DisablePlateControl)
				{
					if(Input.GetAxis ("Horizontal") < -0.2f)//Moving to left
					{
						PlateObj.position = Vector3.Lerp (PlateObj.position, PlateLeft.position, Time.deltaTime * 10f);
						PlateObj.eulerAngles = Vector3.Lerp (PlateObj.eulerAngles, PlateLeft.eulerAngles, Time.deltaTime * 10f);
					}
					else if(Input.GetAxis ("Horizontal") > 0.2f)//Moving to right
					{
						PlateObj.position = Vector3.Lerp (PlateObj.position, PlateRight.position, Time.deltaTime * 10f);
						PlateObj.eulerAngles = Vector3.Lerp (PlateObj.eulerAngles, PlateRight.eulerAngles, Time.deltaTime * 10f);
					}
					else//Moving to nothing
					{
						PlateObj.position = Vector3.Lerp (PlateObj.position, PlateCenter.position, Time.deltaTime * 15f);
						PlateObj.eulerAngles = Vector3.Lerp (PlateObj.eulerAngles, PlateCenter.eulerAngles, Time.deltaTime * 15f);
					}
					
					if(!GlitchRoyScript.enabled)
					{
						// The sprite follows the plate's local z rather than the input. Above 0.1
						// it shows the right texture, below -0.1 the left, and in between the
						// center.
						if(PlateObj.localPosition.z > 0.1f)
						{
							RoyRender.material.SetTexture ("_MainTex", RoyRight);
						}
						else if(PlateObj.localPosition.z < -0.1f)
						{
							RoyRender.material.SetTexture ("_MainTex", RoyLeft);
						}
						else
						{
							RoyRender.material.SetTexture ("_MainTex", RoyCenter);
						}
					}
				}
				
				// The crosshair is visible only when firing is allowed and the glitch animation is
				// off.
				if(!GlitchRoyScript.enabled)
				{
					Crosshair.SetActive (FireAllowed);
				}
				else
				{
					Crosshair.SetActive (false);
				}
				
				//Fire
				if(Input.GetButtonDown ("Fire"))
				{
					ShotTimer = 0;
					FireBullet ();
				}
				if(Input.GetButton ("Fire"))
				{
					ShotTimer += Time.deltaTime;
					if(ShotTimer >= ShotRapidRate)
					{
						FireBullet ();
						ShotTimer = 0;
					}
				}
				
				//Fx timers
				if(ShotFiredTimer > 0f)
				{
					ShotFiredTimer -= Time.deltaTime;
				}
				else
				{
					ShotFiredObj.SetActive (false);
					ShotFiredTimer = 0f;
				}
				
				if(!ThreeDee)
				{
					// Switches to the second flash frame for the last half of the 0.05-second
					// lifetime.
					if(ShotFiredTimer <= 0.025f)
					{
						ShotFiredRender.material.mainTexture = ShotFiredFrames[1];
					}
				}
			}
			else
			{
				thisCollider.enabled = false;
				DeathTimer -= Time.deltaTime;
				
				// On respawn the barrier is shown and the player is placed at local (-9, 0, 10).
				// If no GameMaster was assigned, HitEnemy never set DeathTimer, so the respawn
				// happens on the next frame.
				if(DeathTimer <= 0)
				{
					InvincibilityBarrierObj.SetActive (true);
					CurrentlyDead = false;
					RoyParentObj.SetActive (true);
					thisTrans.localPosition = new Vector3 (-9f, 0f, 10f);
					DeathTimer = 0f;
					
					RespawnSound.Play ();
				}
				
				InvincibilityTimer = 2f;
				InvincibilityFlashAmount = InvincibilityTimer * 0.75f;
			}
			
			// The barrier tint is applied every unpaused frame, alive or dead, with all four
			// channels equal to InvincibilityFlashAmount.
			InvincibilityBarrier.material.SetColor ("_TintColor", new Color (InvincibilityFlashAmount, InvincibilityFlashAmount, InvincibilityFlashAmount, InvincibilityFlashAmount));
		}
	}
	
	/// <summary>
	/// Ignored while firing is disallowed, while invincible, or when already dead. Otherwise it
	/// spawns the explosion, hides the player and flash, and marks the player dead.
	/// </summary>
	public void HitEnemy ()
	{
		if(FireAllowed)
		{
			if(InvincibilityTimer <= 0f)
			{
				if(!CurrentlyDead)
				{
					GameObject ExplosionEffect = Instantiate (ExplosionObj, thisTrans.position, thisTrans.rotation) as GameObject;
					
					RoyParentObj.SetActive (false);
					ShotFiredObj.SetActive (false);
					
					CurrentlyDead = true;
					
					if(thisGameMaster != null)
					{
						// ArcadeLives is read after LifeLost has run. A value below 1 sets the
						// 20000-second delay; otherwise the delay is 2.5 seconds.
						thisGameMaster.LifeLost ();
						
						if(thisGameMaster.ArcadeLives < 1)
						{
							DeathTimer = 20000f;
						}
						else
						{
							DeathTimer = 2.5f;
						}
					}
				}
			}
		}
	}
}

/*
 * Handles bullets that enter this trigger. The barrier either blocks them, destroying the bullet
 * and leaving smoke where it was, or redirects them by overwriting their z rotation. With
 * DualDirectionBasedOnY, bullets above the barrier's centre get +DirectionToRedirect and those
 * below get its negative, so fire is split both ways.
 */
using UnityEngine;

public class BarrierScript : MonoBehaviour
{

    public GameObject SmokeObj;
    public bool RedirectBullet;
    public float DirectionToRedirect;
    public bool DualDirectionBasedOnY;
    private Transform thisTransform;

    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
    }

    void OnTriggerEnter2D(Collider2D hit)
    {

        // Only objects tagged Bullet are affected; other colliders pass through untouched.
        if (hit.gameObject.tag == "Bullet")
        {
            if (!RedirectBullet)
            {
                Destroy(hit.gameObject);
                // Destroy takes effect at the end of the frame, so the bullet's transform is still
                // readable here; the smoke is offset 0 to 0.1 towards negative z.
                GameObject CreatedSmoke = (GameObject)Instantiate(SmokeObj, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0f, 0.1f)), hit.gameObject.transform.rotation);
            }
            else
            {
                if (DualDirectionBasedOnY)
                {
                    if (hit.gameObject.transform.position.y > thisTransform.position.y)
                    {
                        // Only the z angle is replaced, whatever the old heading was; e.g. with
                        // DirectionToRedirect 30, a bullet above goes to 30° and one below goes to
                        // -30°.
                        hit.gameObject.transform.localEulerAngles = new Vector3(hit.gameObject.transform.localEulerAngles.x, hit.gameObject.transform.localEulerAngles.y, DirectionToRedirect);
                    }
                    else if (hit.gameObject.transform.position.y < thisTransform.position.y)
                    {
                        hit.gameObject.transform.localEulerAngles = new Vector3(hit.gameObject.transform.localEulerAngles.x, hit.gameObject.transform.localEulerAngles.y, -DirectionToRedirect);

                    }
                    else
                    {
                        // A bullet at exactly the barrier's y has no side to deflect to, so it is
                        // blocked instead.
                        Destroy(hit.gameObject);
                        GameObject CreatedSmoke = (GameObject)Instantiate(SmokeObj, new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y, hit.gameObject.transform.position.z - Random.Range(0f, 0.1f)), hit.gameObject.transform.rotation);
                    }

                }
                else
                {
                    hit.gameObject.transform.localEulerAngles = new Vector3(hit.gameObject.transform.localEulerAngles.x, hit.gameObject.transform.localEulerAngles.y, DirectionToRedirect);
                }
            }

        }
    }
}

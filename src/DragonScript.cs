/*
 * Alternates a dragon head between open- and closed-mouth meshes on a timer. Each frame, Update
 * takes the first non-null filter in thisRenders, gives it the dragon material and a 1.3 scale,
 * then advances Timer and swaps its mesh. If thisRender is still null after that scan, the script
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class DragonScript : MonoBehaviour
{

    public MeshFilter thisRender;
    public Mesh MouthOpen;
    public Mesh MouthClosed;
    /// <summary>
    /// Cycles about once a second: the mouth is open for 0–0.3, closed for 0.3–0.6, unchanged up to
    /// 1.0, then Timer resets to 0.
    /// </summary>
    public float Timer;

    public Material DragonHeadMaterial;

    public MeshFilter[] thisRenders;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int s = 0; s < thisRenders.Length; s++)
        {
            if (thisRenders[s] != null)
            {
                thisRender = thisRenders[s];
                thisRender.gameObject.GetComponent<MeshRenderer>().material = DragonHeadMaterial;
                thisRender.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                if (Timer >= 0 && Timer <= 0.3f)
                {

                    thisRender.mesh = MouthOpen;
                }
                else if (Timer > 0.3f && Timer <= 0.6f)
                {

                    thisRender.mesh = MouthClosed;

                }
                else if (Timer > 1.00f)
                {

                    Timer = 0f;
                }
                // Setting s to the length ends the loop, so only the first non-null filter is
                // used.
                s = thisRenders.Length;
            }
        }

        if (thisRender == null)
        {
            Destroy(this.gameObject);
            return;
        }


        // Example: 0.29 plus a frame of 0.02 gives 0.31, which switches to MouthClosed below in
        // this same frame.
        Timer += Time.deltaTime;

        if (Timer >= 0 && Timer <= 0.3f)
        {

            thisRender.mesh = MouthOpen;
        }
        else if (Timer > 0.3f && Timer <= 0.6f)
        {

            thisRender.mesh = MouthClosed;

        }
        else if (Timer > 1.00f)
        {

            Timer = 0f;
        }

    }
}

/*
 * Plays a world-transformation sequence once the camera comes within 12 units of this object,
 * stepping through phases on the physics tick. The phases are a live-action video, a
 * three-dimensional interlude, then the new world with both cameras on. Afterwards it deactivates
 * its own object so the sequence runs only once.
 */
using UnityEngine;
using UnityEngine.Video;

public class WaicluseTransformationManager : MonoBehaviour {

    public GameObject OldWorld;
    public GameObject NewWorld;
    public GameObject LiveAction;
    public GameObject ThreeDee;
    public Camera GameCam;
    public Camera BackCam;
    /// <summary>
    /// Phase 0 waits for the trigger; the later phases are set only inside the switch.
    /// </summary>
    int TransformationPhase;
    public VideoPlayer LiveActionVideo;
    Transform thisTrans;
    Transform CameraTrans;
    float Timer;

	// Use this for initialization
	void Start () {

        thisTrans = this.gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;

	}
	
	void FixedUpdate () {

        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {

            if (TransformationPhase == 0)
            {
                TransformationPhase = 1;
            }

        }

        switch (TransformationPhase)
        {

            case 0:


                break;

            case 1:

                BackCam.enabled = false;
                LiveActionVideo.Play();

                // Timer is shared and never reset, so phase 2 ends at 6 seconds in total, three
                // seconds after phase 1 ends.
                Timer += Time.deltaTime;
                if (Timer >= 3f)
                {
                    TransformationPhase = 2;
                }

                break;

            case 2:

                OldWorld.SetActive(false);
                LiveActionVideo.enabled = false;
                ThreeDee.SetActive(true);

                Timer += Time.deltaTime;
                if (Timer >= 6f)
                {
                    TransformationPhase = 3;
                }

                break;

            case 3:

                ThreeDee.SetActive(false);
                NewWorld.SetActive(true);
                GameCam.enabled = true;
                BackCam.enabled = true;

                // Deactivating the object stops further FixedUpdate calls.
                this.gameObject.SetActive(false);

                break;
        }

    }
}

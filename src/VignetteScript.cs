/*
 * Slides a vignette quad along its local z between an on position and an off position. Enabling
 * activates the quad, and it is hidden once it is nearly back at the off position.
 */
using UnityEngine;

public class VignetteScript : MonoBehaviour {

    public bool VignetteEnabled;
    public Transform VignetteQuad;

    public void EnableVignette()
    {

        VignetteEnabled = true;
        VignetteQuad.gameObject.SetActive(true);

    }

    public void DisableVignette()
    {

        VignetteEnabled = false;

    }

	// Update is called once per frame
	void Update () {

        if (VignetteEnabled == true)
        {

            VignetteQuad.localPosition = Vector3.Lerp(VignetteQuad.localPosition, new Vector3(0f, 0f, 6.55f), Time.deltaTime * 2.5f);

        }
        else
        {

            VignetteQuad.localPosition = Vector3.Lerp(VignetteQuad.localPosition, new Vector3(0f, 0f, 3.48f), Time.deltaTime * 2.5f);
            // Lerp never quite reaches 3.48, so the quad is hidden once it is within 0.08 of it.
            if (VignetteQuad.localPosition.z <= 3.56f)
            {
                VignetteQuad.gameObject.SetActive(false);
            }
        }

	}
}

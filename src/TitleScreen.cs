/*
 * Loads the TheReturn scene, replacing the title scene, when the Start, Fire or Grab button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		// The three checks are independent, so pressing several buttons in one frame can request
		// the same load more than once.
		if(Input.GetButtonDown("Start"))
        {
            SceneManager.LoadScene("TheReturn", LoadSceneMode.Single);
        }

        if (Input.GetButtonDown("Fire"))
        {
            SceneManager.LoadScene("TheReturn", LoadSceneMode.Single);
        }

        if (Input.GetButtonDown("Grab"))
        {
            SceneManager.LoadScene("TheReturn", LoadSceneMode.Single);
        }
    }
}

/*
 * Shows one of six trailer text objects at a time: pressing a number key from 1 to 6 hides them
 * all, then activates the matching entry.
 */
using UnityEngine;

public class TrailerTextScript : MonoBehaviour {

    public GameObject[] TrailerTexts;


	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Every entry must be assigned, since entries are not checked before being deactivated.
    /// </summary>
    void ResetTexts()
    {

        for (int s = 0; s < TrailerTexts.Length; s++)
        {

            TrailerTexts[s].SetActive(false);

        }


    }
	
	// Update is called once per frame
	void Update () {


        // TrailerTexts needs at least six entries; a key whose index is out of range would fail
        // after all the texts were already hidden.
        if (Input.GetKeyDown("1"))
        {

            ResetTexts();
            TrailerTexts[0].SetActive(true);

        }

        if (Input.GetKeyDown("2"))
        {

            ResetTexts();
            TrailerTexts[1].SetActive(true);

        }

        if (Input.GetKeyDown("3"))
        {

            ResetTexts();
            TrailerTexts[2].SetActive(true);

        }

        if (Input.GetKeyDown("4"))
        {

            ResetTexts();
            TrailerTexts[3].SetActive(true);

        }

        if (Input.GetKeyDown("5"))
        {

            ResetTexts();
            TrailerTexts[4].SetActive(true);

        }

        if (Input.GetKeyDown("6"))
        {

            ResetTexts();
            TrailerTexts[5].SetActive(true);

        }

    }
}

/*
 * Watches a set of thrown tea cups and, once the first three have each been thrown, clears the
 * remaining cups and plates, starts the cutscene and removes itself.
 */
using UnityEngine;

public class TeaCupAnalyzer : MonoBehaviour {


    public EnemyScript[] TeaCups;
    public bool[] TeaCupsThrownTracker;
    public GameObject Cutscene;
    public GameObject[] TeaPlates;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        for (int s = 0; s < TeaCups.Length; s++)
        {
            if (TeaCups[s] != null)
            {
                if (TeaCups[s].FlyToActive == true)
                {
                    // Flags latch: a cup that later stops flying or is destroyed still counts as
                    // thrown.
                    TeaCupsThrownTracker[s] = true;
                }
            }
        }

        // Only indices 0 to 2 are checked, so TeaCups, TeaCupsThrownTracker and TeaPlates each
        // need at least three entries.
        if (TeaCupsThrownTracker[0] == true && TeaCupsThrownTracker[1] == true && TeaCupsThrownTracker[2] == true)
        {
            for (int t = 0; t < TeaCups.Length; t++)
            {
                if (TeaCups[t] != null)
                {
                    Destroy(TeaCups[t].gameObject);
                }
            }

            Cutscene.SetActive(true);
            Destroy(TeaPlates[0]);
            Destroy(TeaPlates[1]);
            Destroy(TeaPlates[2]);
            Destroy(this.gameObject);
        }
	}
}

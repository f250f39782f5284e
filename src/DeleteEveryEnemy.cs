/*
 * Acts as a level marker. Once its x comes within 12 units to the right of the camera, or at once
 * when InstantDestory is set, it destroys every object tagged Enemy or EnemyBullet and then
 * itself.
 */
using UnityEngine;

public class DeleteEveryEnemy : MonoBehaviour {
    Transform thisTrans;
    Transform CameraTrans;

    public GameObject[] EveryEnemy;
    public GameObject[] EveryEnemyBullet;

    public bool InstantDestory;

	// Use this for initialization
	void Start () {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
	}

    // Update is called once per frame
    void Update()
    {
        if (thisTrans.position.x <= 12f + CameraTrans.position.x)
        {
            ClearEveryEnemyAndEnemyBullet();
        }
        if (InstantDestory)
        {
            ClearEveryEnemyAndEnemyBullet();   
        }
    }

    void ClearEveryEnemyAndEnemyBullet()
    {
        EveryEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        EveryEnemyBullet = GameObject.FindGameObjectsWithTag("EnemyBullet");
        for (int i = 0; i < EveryEnemy.Length; i++)
        {
            Destroy(EveryEnemy[i]);
        }
        for (int i2 = 0; i2 < EveryEnemyBullet.Length; i2++)
        {
            Destroy(EveryEnemyBullet[i2]);
        }
        // Destroy takes effect at the end of the frame, so if both conditions hold, the second
        // call in the same Update only repeats the search.
        Destroy(gameObject);
    }
}

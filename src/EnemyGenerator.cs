/*
 * Spawns enemies in an endless timed pattern: five clones at the first spawn spot, then five at
 * the second, then back to the start. Each phase waits on Timer, spawns one clone, resets Timer
 * and moves on to the next phase. Phase and Timer are the only state the pattern keeps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyGenerator : MonoBehaviour
{
    /// <summary>
    /// Each clone is set active after Instantiate, so it spawns active even if this template object
    /// is inactive.
    /// </summary>
    public GameObject EnemyToSpawn;
    /// <summary>
    /// Only indices 0 and 1 are used, so the array needs at least two entries.
    /// </summary>
    public GameObject[] EnemySpawnSpots;
    /// <summary>
    /// The current step, from 0 to 9. Any other value matches no case and stops spawning, and
    /// because the field is public it can be set to start mid-pattern.
    /// </summary>
    public int Phase;
    /// <summary>
    /// Seconds waited in the current phase. It is set to zero on each spawn, so any overshoot past
    /// the threshold is dropped.
    /// </summary>
    public float Timer;

    void Start()
    {
       
    }

    void FixedUpdate()
    {
        // One full cycle takes 2 + 4×0.4 + 2 + 4×0.4 = 7.2 seconds. It is counted in fixed steps,
        // since Time.deltaTime inside FixedUpdate is the fixed step.
        switch (Phase)
        {
            // The 2-second gap before the first enemy of each group at spot 0.
            case 0:
                Timer += Time.deltaTime;
                if (Timer >= 2f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[0].transform.position, EnemySpawnSpots[0].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;

            case 1:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[0].transform.position, EnemySpawnSpots[0].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;

            case 2:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[0].transform.position, EnemySpawnSpots[0].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;


            case 3:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[0].transform.position, EnemySpawnSpots[0].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;


            case 4:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[0].transform.position, EnemySpawnSpots[0].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;


            // After another 2-second pause, the second group of five starts at spot 1.
            case 5:
                Timer += Time.deltaTime;
                if (Timer >= 2f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[1].transform.position, EnemySpawnSpots[1].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;

            case 6:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[1].transform.position, EnemySpawnSpots[1].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;

            case 7:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[1].transform.position, EnemySpawnSpots[1].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;


            case 8:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[1].transform.position, EnemySpawnSpots[1].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    Phase += 1;
                }
                break;


            case 9:
                Timer += Time.deltaTime;
                if (Timer >= 0.4f)
                {
                    GameObject CloneObject = Instantiate(EnemyToSpawn, EnemySpawnSpots[1].transform.position, EnemySpawnSpots[1].transform.rotation);
                    CloneObject.SetActive(true);
                    Timer = 0f;
                    // Setting Phase back to 0 instead of advancing to 10 restarts the pattern, so
                    // spawning never stops.
                    Phase = 0;
                }
                break;

        }
        






    }
  
    

}

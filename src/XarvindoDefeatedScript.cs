/*
 * Tears down one scene setup and switches to another through three separate steps. StopWaterfalls
 * disables a camera and the texture scrollers, ClearBackground hides the background objects, and
 * LetsGoOutside swaps the battle objects for the outside ones.
 */
using UnityEngine;

public class XarvindoDefeatedScript : MonoBehaviour
{
    public Camera CameraToDisable;
    public GameObject[] BackgroundObjects;
    public Waterfall2[] TextureScrollers;
    public GameObject XarvindoRoyOutside;
    public Transform ThisObjParent;
    public GameObject ThisObjAnim, KlaiiMountains, BossBattleHolder;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void StopWaterfalls()
    {
        CameraToDisable.enabled = false;
        // Only x is copied from the disabled camera's object, so the parent lines up with it
        // horizontally while keeping its own y and z.
        ThisObjParent.position = new Vector3(CameraToDisable.gameObject.transform.position.x, ThisObjParent.position.y, ThisObjParent.position.z);
        for (int i = 0; i < TextureScrollers.Length; i++)
        {
            TextureScrollers[i].enabled = false;
        }
    }

    void ClearBackground()
    {
        for (int i = 0; i < BackgroundObjects.Length; i++)
        {
            BackgroundObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Turns on the outside objects and mountains, then turns off the battle holder and this
    /// animation object.
    /// </summary>
    void LetsGoOutside()
    {
        XarvindoRoyOutside.SetActive(true);
        KlaiiMountains.SetActive(true);
        BossBattleHolder.SetActive(false);
        ThisObjAnim.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

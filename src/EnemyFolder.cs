/*
 * Keeps Folder inactive until this object is within 12 units to the right of the game camera's x,
 * then activates Folder.
 */
using UnityEngine;

public class EnemyFolder : MonoBehaviour
{
    Transform thisTrans;
    Transform CameraTrans;
    public GameObject Folder;
    // Start is called before the first frame update
    void Start()
    {
        Folder.SetActive(false);
        thisTrans = transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
    }

    void FixedUpdate()
    {
        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            Folder.SetActive(true);
            // Removing this component stops the check after the first activation.
            Destroy(gameObject.GetComponent<EnemyFolder>());
        }
    }
}

/*
 * Turns thisObj every frame so its forward axis points at playerObj.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{

    public Transform thisObj;
    public Transform playerObj;

    // Update is called once per frame
    void Update()
    {
        thisObj.LookAt(playerObj);
    }
}

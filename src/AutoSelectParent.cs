/*
 * Defines only empty Start and Update, so it does no work per frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoSelectParent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

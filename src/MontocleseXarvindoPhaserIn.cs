/*
 * Offers two separate calls: one shows ObjectToEnable and the other hides ObjectToDisable, in
 * whatever order callers choose.
 */
using UnityEngine;

public class MontocleseXarvindoPhaserIn : MonoBehaviour
{
    public GameObject ObjectToEnable;
    public GameObject ObjectToDisable;

    public void EnableBoss()
    {
        ObjectToEnable.SetActive(true);
    }

    public void DisableSelf()
    {
        ObjectToDisable.SetActive(false);
    }
}

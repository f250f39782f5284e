/*
 * Has no behaviour: both Unity callbacks are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class MuteSoundsWhenActive : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

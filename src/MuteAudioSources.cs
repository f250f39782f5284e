/*
 * Mutes every listed AudioSource once, when Start runs; nothing in this script turns sound back
 * on.
 */
using UnityEngine;

public class MuteAudioSources : MonoBehaviour
{
    public AudioSource[] AudioSources;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < AudioSources.Length; i++)
        {
            AudioSources[i].mute = true;
        }
    }

}

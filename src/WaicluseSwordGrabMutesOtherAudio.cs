/*
 * Mutes every listed audio source when MuteOtherAudio is called; nothing here unmutes them.
 */
using UnityEngine;

public class WaicluseSwordGrabMutesOtherAudio : MonoBehaviour {

    public AudioSource[] ClipsToMute;

    public void MuteOtherAudio()
    {

        for (int s = 0; s < ClipsToMute.Length; s++)
        {

            ClipsToMute[s].mute = true;

        }

    }
}

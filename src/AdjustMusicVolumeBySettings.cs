/*
 * Sets an AudioSource's volume from the saved MusicVolume percentage, bypassing the global
 * listener volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustMusicVolumeBySettings : MonoBehaviour
{
    public AudioSource thisAudioSource;
    public float VolumeMultiplier = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        // The starting volume becomes the base; e.g. base 0.8 with setting 50 gives 0.4, and a
        // missing key reads as 100, which keeps the base.
        VolumeMultiplier = thisAudioSource.volume;
        thisAudioSource.ignoreListenerVolume = true;
        thisAudioSource.volume = VolumeMultiplier * (PlayerPrefs.GetInt("MusicVolume", 100) / 100f);
        
    }

    public void UpdateWithNewVolumeInMenu(int Volume)
    {
        thisAudioSource.volume = VolumeMultiplier * (Volume / 100f);
    }
}

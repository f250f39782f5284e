/*
 * Plays a voice clip as background babble. PlayNewClip starts the chosen clip at a random point
 * within its first 40 seconds, at zero volume, and sets VoicePhase to 1, in which Update fades it
 * up. Timer, a public countdown, limits how long it sounds: in its last 0.1 s the volume fades
 * down, and at zero the clip stops.
 */
using UnityEngine;

public class DialogueVoices : MonoBehaviour {
    public AudioClip[] Voices;
    public float Timer;
    private AudioSource thisAudio;
    public int CurrentVoice;

    public int VoicePhase;

    [System.Serializable]
    public class Voicebox
    {
        // Each character has their own voicebox per se   
        public string Name;
        public AudioClip[] VoiceSamples;
        public float PitchVariability;
    }

	// Use this for initialization
	void Start () {
        thisAudio = gameObject.GetComponent<AudioSource>();
        PlayNewClip();
	}

    public void PlayNewClip()
    {
        thisAudio.clip = Voices[CurrentVoice];
        thisAudio.time = Random.Range(0f, 40f);
        thisAudio.volume = 0f;
        thisAudio.Play();
        VoicePhase = 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;
        }
        if (Timer <= 0.1f)
        {
            thisAudio.volume -= Time.deltaTime * 10f;
        }
        // At zero, the clip is stopped and VoicePhase reset on every frame, so the voice stays
        // silent until Timer is raised and PlayNewClip runs again.
        if (Timer <= 0)
        {
            if (thisAudio.isPlaying)
            {
                thisAudio.Stop();
            }
            Timer = 0f;
            VoicePhase = 0;
        }

        switch (VoicePhase)
        {
            case 0:
                break;
            case 1:
                // The fade-in only runs while more than 0.1 s remains, so it never overlaps the
                // fade-out. At 10 per second it reaches full volume in 0.1 s.
                if (Timer > 0.1f)
                {
                    if (thisAudio.volume < 1f)
                    {
                        thisAudio.volume += Time.deltaTime * 10f;
                    }
                    else
                    {
                        thisAudio.volume = 1f;
                        VoicePhase = 0;
                    }   
                }
                break;
        }
	}
}

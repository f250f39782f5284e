/*
 * Acts as a music cue in the level. When the camera comes within 12 units of it, it stops the
 * object named Music and plays AudioToPlay unless StopMusic is set. It then destroys itself so it
 * fires only once.
 */
using UnityEngine;

public class MusicCueChange : MonoBehaviour
{

    private Transform thisTrans;
    private Transform CameraTrans;
    private AudioSource MusicPlayer;

    public AudioClip AudioToPlay;

    public bool StopMusic;

    // Start is called before the first frame update
    void Start()
    {
        thisTrans = gameObject.transform;
        CameraTrans = GameObject.Find("Game Camera").transform;
        MusicPlayer = GameObject.Find("Music").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (thisTrans.position.x <= 12 + CameraTrans.position.x)
        {
            // Stops the current track first, so with StopMusic set the level is left silent.
            MusicPlayer.Stop();
            if (StopMusic == false)
            {
                MusicPlayer.clip = AudioToPlay;
                MusicPlayer.Play();
            }
            Destroy(gameObject);
        }
    }
}

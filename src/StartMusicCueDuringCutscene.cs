/*
 * PlayCue replaces MusicSource's clip with MusicToPlay and starts it playing.
 */
using UnityEngine;

public class StartMusicCueDuringCutscene : MonoBehaviour
{
	public AudioSource MusicSource;
	public AudioClip MusicToPlay;
	
	public void PlayCue ()
	{
		MusicSource.clip = MusicToPlay;
		MusicSource.Play ();
	}
}

/*
 * Ends the run when this marker comes within 12 units to the right of the camera: the game-over
 * image fades in while the music fades out. With InstantEnd set, both jump straight to their end
 * state. Four seconds after the trigger, or on the first frame with InstantEnd, it shows the
 * results screen, deactivates the listed objects and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoEnd : MonoBehaviour {
    public AudioSource Music;
    public bool Started;
    Transform CameraTrans;
    Transform thisTrans;
    public GameObject GameOverScreen;
    public Image GameOverImage;
    private float GameOverFade;
    public float Timer;
    public int Stage;
    public GameObject LoadScreen;
    public GameObject ResultsScreen;

    public GameObject[] ObjectsToDisable;

    public bool InstantEnd;

	// Use this for initialization
	void Start () {
        Music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        CameraTrans = GameObject.Find("Game Camera").transform;
        thisTrans = gameObject.transform;

        Stage = PlayerPrefs.GetInt("Stage");
	}
	
	// Update is called once per frame
	void Update () {
        if (thisTrans.position.x <= 12f + CameraTrans.position.x)
        {
            if (InstantEnd)
            {
                GameOverScreen.SetActive(true);
                // Setting Timer to 4 lets the check below pass in this same frame, so the results
                // screen appears at once.
                Timer = 4f;
                GameOverImage.color = new Color(1, 1, 1, 1);
                Music.volume = 0f;
            }
            else
            {
                // Volume falls 0.25 per second, so full volume reaches silence in 4 s, matching
                // the timer. The image reaches full alpha after 2.5 s (1 / 0.4).
                Music.volume -= Time.deltaTime * 0.25f;
                GameOverScreen.SetActive(true);
                if (GameOverFade < 1f)
                {
                    GameOverFade += Time.deltaTime * 0.4f;
                }
                else
                {
                    GameOverFade = 1f;
                }
                GameOverImage.color = new Color(1, 1, 1, GameOverFade);
            }
            Timer += Time.deltaTime;
            if (Timer >= 4f)
            {
                ResultsScreen.SetActive(true);
                for (int i = 0; i < ObjectsToDisable.Length; i++)
                {
                    // Null entries are skipped, which includes objects already destroyed.
                    if (ObjectsToDisable[i] != null)
                    {
                        ObjectsToDisable[i].SetActive(false);
                    }
                }
                Destroy(this.gameObject);
            }
        }
	}
}

/*
 * Plays a boss warning: for five seconds it fades out the music source tagged Music while a banner
 * crawls across twice. It then hides itself and starts the boss music at quarter volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningSignAnimation : MonoBehaviour {

    public Image WarningSign;
    public float SpeedOfCrawl;
    float Timer = 5f;
    int CrawlCount;
    public AudioSource BGMObj;
    public AudioClip BossMusic;
    // Use this for initialization
    void Start () {

        BGMObj = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();

	}

    // Update is called once per frame
    void Update () {

        Timer -= Time.deltaTime;

        // Volume falls by one unit per second, and AudioSource volume stays within 0 to 1.
        BGMObj.volume -= Time.deltaTime;

        if (Timer <= 0f)
        {

            this.gameObject.SetActive(false);

            BGMObj.Stop();
            BGMObj.clip = BossMusic;
            BGMObj.volume = 0.25f;
            BGMObj.Play();

        }

        if (CrawlCount < 2)
        {
            WarningSign.rectTransform.localPosition = new Vector3(WarningSign.rectTransform.localPosition.x - Time.deltaTime * SpeedOfCrawl, WarningSign.rectTransform.localPosition.y, WarningSign.rectTransform.localPosition.z);
        }

        // Each wrap from -1060 to 1060 counts one crawl; after the second wrap the banner stays at
        // 1060.
        if (WarningSign.rectTransform.localPosition.x < -1060f)
        {
            WarningSign.rectTransform.localPosition = new Vector3(1060f, WarningSign.rectTransform.localPosition.y, WarningSign.rectTransform.localPosition.z);
            CrawlCount++;
        }

    }
}

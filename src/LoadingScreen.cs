/*
 * Runs a one-way scene transition through LoadPhase. In phase 1 the white Fader and a line's z
 * scale fade in and the music rises. Phase 2 shows a loading label, hides the listed objects and
 * starts an async load. Phase 3 plays random clicks while loading. Phase 4 fades everything back
 * out in the new scene and destroys this object. The object survives the scene change, so the same
 * instance runs before and after the load. Update asks for the title screen itself, and the
 * coroutine moves to the last phase when loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public GameObject[] ObjectsToDisable;
    public MeshRenderer Fader;
    float FaderColor;
    /// <summary>
    /// 0 waits for LoadScene, 1 fades in, 2 starts the load, 3 waits, 4 fades out. Only
    /// LoadYourAsyncScene sets it to 4.
    /// </summary>
    public int LoadPhase;
    private string SceneNameToLoad;
    public GameObject LoadingText;
    public GameObject LoadingText2;
    public AudioSource thisAudio;

    public AudioSource LoadingClickAudioSource;
    /// <summary>
    /// Seconds until the next click; when it runs out a new wait between 1 and 3 s is drawn.
    /// </summary>
    public float LoadingClickTimer;

    public BackgroundLoading BackgroundLoadingScript;

    public DialogueLog DialogueLogScript;

    public Transform LineTrans;


    // Start is called before the first frame update
    void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;
        // Starts fully transparent so phase 1 can raise the alpha from 0.
        Fader.material.color = new Color(1, 1, 1, 0);
        // Keeps this object alive through the scene change so phase 4 can fade out after the new
        // scene is active.
        DontDestroyOnLoad(this.gameObject);


        if (DialogueLogScript != null)
        {
            DialogueLogScript.SaveDialogueLog();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, but LoadScene acts only in phase 0, so the first frame starts the load
        // and later calls do nothing.
        LoadScene("TitleScreen");
        switch (LoadPhase)
        {
            case 0:

                break;
            case 1:
                if (thisAudio.volume < 0.3f)
                {
                    // Rises 0.1 per second up to 0.3, so from silence it takes about 3 s; phases 2
                    // and 3 repeat the same ramp.
                    thisAudio.volume += Time.deltaTime * 0.1f;
                }

                // At 0.75 per second the fader goes from clear to opaque in about 1.33 s before
                // loading begins.
                FaderColor += Time.deltaTime * 0.75f;
                if (FaderColor >= 1)
                {
                    FaderColor = 1;
                    LoadPhase = 2;
                }
                Fader.material.color = new Color(1, 1, 1, FaderColor);
                // Each frame z moves a fraction dt*0.75 of the remaining way toward 1, so it eases
                // in and has no fixed end time.
                LineTrans.localScale = new Vector3(LineTrans.localScale.x, LineTrans.localScale.y, Mathf.Lerp(LineTrans.localScale.z, 1, Time.deltaTime * 0.75f));
                break;
            case 2:

                if (thisAudio.volume < 0.3f)
                {
                    thisAudio.volume += Time.deltaTime * 0.1f;
                }

                // Stage 4 or higher picks the second label; phase 4 repeats this test to hide
                // whichever label was shown.
                if (PlayerPrefs.GetInt("Stage") >= 4)
                {
                    LoadingText2.SetActive(true);
                }
                else
                {
                    LoadingText.SetActive(true);
                }
                for (int i = 0; i < ObjectsToDisable.Length; i++)
                {
                    if (ObjectsToDisable[i] != null)
                    {
                        ObjectsToDisable[i].SetActive(false);
                    }
                    
                }
                // The phase becomes 3 in the same frame, so the coroutine is started only once.
                StartCoroutine(LoadYourAsyncScene());
                
                LoadPhase = 3;
                break;
            case 3:

                if (thisAudio.volume < 0.3f)
                {
                    thisAudio.volume += Time.deltaTime * 0.1f;
                }
                if (LoadingClickTimer > 0)
                {
                    LoadingClickTimer -= Time.deltaTime;
                }
                else
                {
                    // Each click sets the volume to 0.5, which then falls 1.5 per second to
                    // silence in about 0.33 s.
                    LoadingClickAudioSource.volume = 0.5f;
                    LoadingClickTimer = Random.Range(1f, 3f);
                }

                if (LoadingClickAudioSource.volume > 0) 
                {
                    LoadingClickAudioSource.volume -= Time.deltaTime * 1.5f;
                }
                
                break;
            case 4:
                // This runs on every frame of phase 4; after the first Destroy the check fails, so
                // the call is not repeated.
                if (BackgroundLoadingScript != null)
                {
                    Destroy(BackgroundLoadingScript.gameObject);
                }

                if (PlayerPrefs.GetInt("Stage") >= 4)
                {
                    LoadingText2.SetActive(false);
                }
                else
                {
                    LoadingText.SetActive(false);
                }
                // At 2 per second a full fader clears in 0.5 s, and then the loading object
                // removes itself.
                FaderColor -= Time.deltaTime * 2;
                if (FaderColor <= 0)
                {
                    FaderColor = 0;
                    Destroy(this.gameObject);
                }
                // Multiplies the volume by dt*5 each frame, about 0.08 at 60 fps, so it drops near
                // zero within a few frames. The click source is set from the music volume.
                thisAudio.volume = Mathf.Lerp(0, thisAudio.volume, Time.deltaTime * 5);
                LoadingClickAudioSource.volume = Mathf.Lerp(0, thisAudio.volume, Time.deltaTime * 5);

                Fader.material.color = new Color(1, 1, 1, FaderColor);
                LineTrans.localScale = new Vector3(LineTrans.localScale.x, LineTrans.localScale.y, Mathf.Lerp(LineTrans.localScale.z, 0, Time.deltaTime * 3));
                break;
        }
    }

    /// <summary>
    /// Accepted only in phase 0. It stores the scene name, hides the listed objects and hands over
    /// to phase 1.
    /// </summary>
    public void LoadScene(string SceneName)
    {
        if (LoadPhase == 0)
        {
            for (int i = 0; i < ObjectsToDisable.Length; i++)
            {
                if (ObjectsToDisable[i] != null)
                {
                    ObjectsToDisable[i].SetActive(false);
                }

            }
            SceneNameToLoad = SceneName;
            LoadPhase = 1;
        }    
    }

    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(SceneNameToLoad);
        Debug.Log("Non-Background Loading Started");
        while (!asyncLoad.isDone)
        {
            Debug.Log(asyncLoad.progress);
            yield return null;
        }

        // Always true once the loop ends; phase 4 then starts the fade-out in the loaded scene.
        if (asyncLoad.isDone)
        {
            Debug.Log("Non-Background Loading Completed");
            LoadPhase = 4;
        }
    }
}

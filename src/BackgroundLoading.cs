/*
 * Loads a follow-up scene in the background and holds back its activation until asked. When
 * IsMainGame is set, Start picks the scene from the saved Stage. The loading coroutine waits at
 * 90% progress and activates only once LoadSceneWhenReady sets EnableLoadNow, then moves the
 * loading screen to LoadPhase 4. The unload coroutine removes the same scene and then destroys
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class BackgroundLoading : MonoBehaviour
{
    public string SceneNameToLoad;
    private float LoadingDelay;
    private bool LoadStarted;
    public bool EnableLoadNow;
    public LoadingScreen LoadingScreenScript;
    public GameObject CubeWhenDone;
    public bool IsMainGame;

    private GameObject[] LoadingScenes;
    // Use this for initialization
    void Start()
    {
        if (IsMainGame)
        {
            // A missing Stage key reads as 0, so it also selects InterludeFriends.
            if (PlayerPrefs.GetInt("Stage") <= 3)
            {
                SceneNameToLoad = "InterludeFriends";
            }
            else
            {
                SceneNameToLoad = "MimiWaicluseTogether";
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (LoadingDelay >= 0.1f)
        {
            if (!LoadStarted)
            {
                LoadStarted = true;
                StartCoroutine(LoadYourAsyncScene());
            }
        }
        else
        {
            LoadingDelay += Time.deltaTime;
        }


    }

    public void LoadSceneWhenReady()
    {
        Debug.Log("Loading Scene When Ready");
        EnableLoadNow = true;
    }
    public void CancelLoadScene()
    {
        EnableLoadNow = true;
        StartCoroutine(UnloadYourAsyncScene());
    }

    IEnumerator UnloadYourAsyncScene()
    {
        AsyncOperation asyncUnload = SceneManager.UnloadSceneAsync(SceneNameToLoad);

        while (!asyncUnload.isDone)
        {
            yield return null;
        }
        if (asyncUnload.isDone)
        {
            Destroy(gameObject);

        }
    }

    IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(SceneNameToLoad);
        asyncLoad.allowSceneActivation = false;
        Debug.Log("Started Loading");


        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // With allowSceneActivation false, Unity stops progress at 0.9 until activation is
            // allowed, so this marks the ready point; the flag is read again every frame.
            if (asyncLoad.progress >= 0.9f)
            {
                Debug.Log("Loading Done");
                asyncLoad.allowSceneActivation = EnableLoadNow;
            }
            yield return null;
        }
        if (asyncLoad.isDone)
        {
            LoadingScreenScript.LoadPhase = 4;

        }

    }

}

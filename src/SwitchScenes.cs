/*
 * Keeps exactly one of a list of scene objects active, starting with the first, and steps forward
 * one entry each time SwitchScene is called.
 */
using UnityEngine;

public class SwitchScenes : MonoBehaviour {

    public int CurrentScene;
    public GameObject[] Scenes;
	
	// Use this for initialization
	void Start () {

        for (int s = 0; s < Scenes.Length; s++)
        {
            Scenes[s].SetActive(false);
        }

        Scenes[0].SetActive(true);
	}

    public void SwitchScene()
    {

        // Callers must make sure another entry follows CurrentScene, since the index is only ever
        // increased.
        Scenes[CurrentScene].SetActive(false);
        CurrentScene++;
        Scenes[CurrentScene].SetActive(true);

    }
}

/*
 * Hides SceneA on start. Once 9 seconds of fixed-step time have passed, it swaps the renderer's
 * texture, freezes the animator and shows SyriVel, repeating this every step after.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalSceneBScript : MonoBehaviour {
	public GameObject SceneA;
	public GameObject SyriVel;

	private float Timer;

	public MeshRenderer thisRenderer;
	public Texture2D FadeToContrasted;

	public Animator thisAnim;

	// Use this for initialization
	void Start () {
	
		SceneA.SetActive (false);
	}
	
	void FixedUpdate () {
	
		Timer += Time.deltaTime;
		if (Timer >= 9) {

			thisRenderer.GetComponent<Renderer>().material.mainTexture = FadeToContrasted;
			thisAnim.speed = 0;
			SyriVel.SetActive (true);
		}
	}
}

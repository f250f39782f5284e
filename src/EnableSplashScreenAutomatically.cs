using UnityEngine;

/// <summary>
/// Turns on the splash screen at Start.
/// </summary>
public class EnableSplashScreenAutomatically : MonoBehaviour {
    public GameObject SplashScreen;

	// Use this for initialization
	void Start () {
        SplashScreen.SetActive(true);
	}
}

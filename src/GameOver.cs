using UnityEngine;

/// <summary>
/// Calls GameOver on the manager once this object comes within 12 units ahead of the camera, then
/// removes itself.
/// </summary>
public class GameOver : MonoBehaviour {
	public SplashScreenManager thisManager;
	Transform CameraTrans;
	Transform thisTrans;

	// Use this for initialization
	void Start () {
		thisTrans = gameObject.transform;
		CameraTrans = GameObject.Find ("Game Camera").transform;
	}

	// Update is called once per frame
	void Update () {
		if (thisTrans.position.x <= 12 + CameraTrans.position.x) {
			thisManager.GameOver ();
			Destroy (this.gameObject);
		}
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class ExplosionEffectScript : MonoBehaviour {

	public int CurrentFrame;

	public float Speed;
	private float Timer;

	public Mesh[] Frames;
	public MeshFilter thisFilter;
	public GameObject GraphicObj;

	// Use this for initialization
	void Start () {

		// Needs an object named "Game Camera" in the scene; otherwise Find returns null and this
		// throws.
		gameObject.transform.parent = GameObject.Find ("Game Camera").transform; //MUCH MORE FUN INDEED so that it isn't hidden in bg and in front of enemy...


	}

	// Update is called once per frame
	void Update () {

		if (gameObject.layer == LayerMask.NameToLayer ("Background")) {
			GraphicObj.layer = LayerMask.NameToLayer ("Background");
		}


		// Speed is frames per second. Timer is reset to 0, dropping any overshoot. The object is
		// destroyed after the last frame.
		Timer += Speed * Time.deltaTime;

		if (Timer >= 1f) {
			CurrentFrame += 1;
			Timer = 0.0f;
		}


		if (CurrentFrame >= Frames.Length) {
			Destroy (this.gameObject);
		} else {
			thisFilter.mesh = Frames [CurrentFrame];
		}

	}
}

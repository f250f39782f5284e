using UnityEngine;

/// <summary>
/// Scrolls its renderer's main texture offset by ScrollSpeed each second.
/// </summary>
public class Waterfall2 : MonoBehaviour
{
	public Vector2 ScrollSpeed;
	private Renderer thisRender;

	void Start ()
	{
		thisRender = this.gameObject.GetComponent <Renderer> ();
	}

	void Update ()
	{
		thisRender.material.mainTextureOffset += ScrollSpeed * Time.deltaTime;
	}
}

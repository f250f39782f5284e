using UnityEngine;

/// <summary>
/// Turns on the fog, then removes this helper object.
/// </summary>
public class EnableFogOverlay : MonoBehaviour {
    public GameObject Fog;

	// Use this for initialization
	void Start () {
        Fog.SetActive(true);
        Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// Deactivates the given object once at Start.
/// </summary>
public class DisableObjectOnStart : MonoBehaviour {
    public GameObject ObjectToDisable;

	// Use this for initialization
	void Start () {
        ObjectToDisable.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// Empty component with no state and no subscriptions.
/// </summary>
public class AdjustController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

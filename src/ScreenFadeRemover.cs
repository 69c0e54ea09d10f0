/*
 * Waits one second after Awake, then destroys the GameObject of a SquaredScreenFader if one is
 * present in the scene.
 */
using UnityEngine;
using System.Collections;

public class ScreenFadeRemover : MonoBehaviour {
	// Use this for initialization
	void Awake () {
        StartCoroutine(RemoveFader());
	}

    IEnumerator RemoveFader() {
        yield return new WaitForSeconds(1f);
        if (FindObjectOfType<SquaredScreenFader>() != null) {
            Destroy(FindObjectOfType<SquaredScreenFader>().gameObject);
        }
    }
}

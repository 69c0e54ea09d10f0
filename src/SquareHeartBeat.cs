/*
 * Pulses the object's scale by a quarter of its current size over 0.35 s, repeating after a 1 s
 * delay. OnComplete calls BeatIt again, so the loop runs until the object or its tween is gone.
 */
using UnityEngine;
using DG.Tweening;

public class SquareHeartBeat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		BeatIt ();
	
	}

	void BeatIt ()
	{
		Vector3 vector = new Vector3 (transform.localScale.x * .25f, transform.localScale.y * .25f, transform.localScale.z * .25f);

		transform.DOPunchScale (vector, .35f, 1, 1f).SetDelay(1f).OnComplete(BeatIt);
	}
}

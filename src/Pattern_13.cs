/*
 * Rises toward local y 3 at game speed once isOkToMove is true. A LazerHolder child clears and
 * sets that flag around its laser sequence. The next pattern is summoned 3.5 s after Start
 * regardless of movement, and the pattern destroys itself at y >= 2.
 */
using UnityEngine;
using System.Collections;

public class Pattern_13 : MonoBehaviour {

	public bool isOkToMove;

	// Use this for initialization
	void Start () {
		isOkToMove = false;

		// This pattern requests its successor on a timer, so the next pattern can appear while
		// this one is still held in place.
		StartCoroutine (DelaySummon ());
	}
	
	// Update is called once per frame
	void Update () {
		if (!isOkToMove)
			return;

		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (transform.localPosition.x, 3f, transform.localPosition.z), GameCore.Game.GameSpeed * Time.deltaTime);

		if (transform.localPosition.y >= 2f)
			SelfDestruct ();
	}

	IEnumerator DelaySummon ()
	{
		yield return new WaitForSeconds (3.5f);

		PatternController.SummonPattern ();
	}

	void SelfDestruct ()
	{
		PatternController.PatternsSummoned.Remove (this.gameObject);
		Destroy (this.gameObject);
	}
}

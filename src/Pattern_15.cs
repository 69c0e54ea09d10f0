/*
 * Scrolls the pattern down at game speed toward local y -10. At y -9 it removes itself from
 * PatternController.PatternsSummoned and destroys itself.
 */
using UnityEngine;

public class Pattern_15 : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (transform.localPosition.x, -10f, transform.localPosition.z), GameCore.Game.GameSpeed * Time.deltaTime);

		if (transform.localPosition.y <= -9f)
			SelfDestruct ();
	}

	void SelfDestruct ()
	{
		PatternController.PatternsSummoned.Remove (this.gameObject);
		Destroy (this.gameObject);
	}
}

/*
 * Places a large rectangle at one of two x offsets at random and scrolls the whole pattern down at
 * game speed. It destroys itself at local y -7.5, before reaching the -8.5 target.
 */
using UnityEngine;

public class Pattern_12 : MonoBehaviour {

	public GameObject hugeRectangle;

	// Use this for initialization
	void Start () {
		// The integer Random.Range excludes 3, so this returns 1 or 2. Each placement has an equal
		// chance.
		int counter = Random.Range (1, 3);

		if (counter == 1)
		{
			hugeRectangle.transform.localPosition = new Vector2 (-1.6209f, 0f);
		} else
		{
			hugeRectangle.transform.localPosition = new Vector2 (2.0025f, 0f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (transform.localPosition.x, -8.5f, transform.localPosition.z), GameCore.Game.GameSpeed * Time.deltaTime);

		if (transform.localPosition.y <= -7.5f)
			SelfDestruct ();
	}

	void SelfDestruct ()
	{
		PatternController.PatternsSummoned.Remove (this.gameObject);
		Destroy (this.gameObject);
	}
}

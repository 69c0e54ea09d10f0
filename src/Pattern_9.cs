/*
 * Moves an obstacle pattern straight down toward y -18 at the current game speed. Once it reaches
 * y -17, it removes itself from PatternController.PatternsSummoned and is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pattern_9 : MonoBehaviour
{
	private void Update()
	{
		// MoveTowards never overshoots the -18 target, so the -17 check triggers before the target
		// is reached.
		base.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, new Vector3(base.transform.localPosition.x, -18f, base.transform.localPosition.z), GameCore.Game.GameSpeed * Time.deltaTime);
		if (base.transform.localPosition.y <= -17f)
		{
			SelfDestruct();
		}
	}

	private void SelfDestruct()
	{
		// Removed from the shared list before Destroy so the list keeps no entry for a destroyed
		// object.
		PatternController.PatternsSummoned.Remove(base.gameObject);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

/*
 * A line that scrolls down with the game. The first time the player's collider enters it while the
 * game is not over, it shows a particle effect and plays a sound. It destroys itself once it falls
 * to y -6.
 */
using System;
using UnityEngine;

public class BestScoreLineController : MonoBehaviour
{
	public GameObject particle;

	public bool isAlreadyEntered;

	private void Start()
	{
	}

	private void OnTriggerEnter2D(Collider2D collisionObject)
	{
		// isAlreadyEntered keeps the effect to at most once per line.
		if (collisionObject.gameObject.tag == "Player" && !isAlreadyEntered && !GameCore.Game.IsGameOver)
		{
			particle.SetActive(value: true);
			SoundAndMusicController.PlaySFX(SFX.smw_1up);
			isAlreadyEntered = true;
		}
	}

	private void FixedUpdate()
	{
		// Speed is read from GameCore on every physics step, so speed changes apply at once.
		base.transform.localPosition = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y - (GameCore.Game.GameSpeed + 2f) * Time.deltaTime);
		if (base.transform.localPosition.y <= -6f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}

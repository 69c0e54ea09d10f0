/*
 * Runs a one-time laser sequence for the Pattern_13 that owns it. It slides in from local y 6.5 to
 * 5.2 over one second, freezes the pattern, charges for 1.25 s, widens the beam, and keeps the
 * collider on for 2.35 s. It then frees the pattern to move again after a further 0.65 s. Each
 * stage starts the next through a tween OnComplete callback or a coroutine, so the steps always
 * run in this order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LazerHolder : MonoBehaviour
{
	public GameObject laser;
	public GameObject laserCollider;
	public ParticleSystem chargeParticle;
	public ParticleSystem fireParticle;

	public Pattern_13 pattern_13;

	// Use this for initialization
	void Start ()
	{
		// Snaps to the starting height first so the slide-in tween always covers the same 1.3-unit
		// distance.
		transform.localPosition = new Vector2 (transform.localPosition.x, 6.5f);

		transform.DOLocalMoveY (5.2f, 1f).SetEase (Ease.Linear).OnComplete (Initialize);
	}

	void Initialize ()
	{
		// Stops Pattern_13.Update from moving the parent while the laser charges and fires;
		// StartFallingWithDelay sets this back to true.
		pattern_13.isOkToMove = false;
		chargeParticle.gameObject.SetActive (true);

		StartCoroutine (ChargeLaser ());
	}

	IEnumerator ChargeLaser ()
	{
		laser.SetActive (true);
		SoundAndMusicController.PlaySFX (SFX.charge_laser);

		yield return new WaitForSeconds (1.25f);

		Fire ();

		chargeParticle.gameObject.SetActive (false);
	}


	void Fire ()
	{
		// The collider is switched on only from this tween's OnComplete, so it becomes active once
		// the X scale has reached 1 after 0.3 s.
		laser.transform.DOScaleX (1f, 0.3f).SetEase (Ease.Linear).OnComplete (AddBoxCollider);
		fireParticle.gameObject.SetActive (true);

		SoundAndMusicController.PlaySFX (SFX.fire_laser);
	}


	void AddBoxCollider ()
	{
		laserCollider.SetActive (true);

		StartCoroutine (FireTime ());
	}

	IEnumerator FireTime ()
	{
		yield return new WaitForSeconds (2.35f);

		StopFiring ();
	}

	void StopFiring ()
	{
		laser.SetActive (false);
		laserCollider.SetActive (false);

		// The particle object is deactivated on this same frame, while the coroutine that releases
		// the pattern keeps running.
		StartCoroutine (StartFallingWithDelay ());

		fireParticle.gameObject.SetActive (false);
	}

	IEnumerator StartFallingWithDelay ()
	{
		yield return new WaitForSeconds (0.65f);

		pattern_13.isOkToMove = true;
	}

}

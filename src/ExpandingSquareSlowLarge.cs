/*
 * Grows its object from scale 0.05 to 2.2 at a linear rate over 8 seconds, starting after a 1
 * second delay.
 */
using DG.Tweening;
using UnityEngine;

public class ExpandingSquareSlowLarge : MonoBehaviour
{
	public bool isExpanded;

	private float speed;

	private void Start()
	{
		speed = 8f;
		base.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		Expand();
	}

	private void Expand()
	{
		// speed is used as the tween duration in seconds, so a larger value gives slower growth.
		base.transform.DOScale(new Vector3(2.2f, 2.2f, 2.2f), speed).SetDelay(1f).SetEase(Ease.Linear);
	}
}

/*
 * Loops two optional rectangles between a closed position, taken from their editor placement, and
 * an open position 3 units outward and 1.25 up. Each side runs its own tween chain, so if one
 * rectangle is unassigned the other still moves. isOpen picks the starting position, and delay
 * sets the pause before every move.
 */
using DG.Tweening;
using UnityEngine;

public class Pattern_9_Handler : MonoBehaviour
{
	public GameObject leftRectangle;

	public GameObject rightRectangle;

	public bool isOpen;

	public float delay;

	private Vector3 leftOpenPos;

	private Vector3 rightOpenPos;

	private Vector3 leftClosePos;

	private Vector3 rightClosePos;

	private void Start()
	{
		SetRectanglesDefaultPosition();
	}

	private void SetRectanglesDefaultPosition()
	{
		// These null checks let a pattern with a single rectangle reuse this handler.
		if (leftRectangle != null)
		{
			// A left rectangle placed at (0, 0) opens to (-3, 1.25).
			leftOpenPos = new Vector3(leftRectangle.transform.localPosition.x - 3f, leftRectangle.transform.localPosition.y + 1.25f, 0f);
		}
		if (rightRectangle != null)
		{
			rightOpenPos = new Vector3(rightRectangle.transform.localPosition.x + 3f, rightRectangle.transform.localPosition.y + 1.25f, 0f);
		}
		if (leftRectangle != null)
		{
			// The closed position is the editor position, so with isOpen false a rectangle starts
			// where it was placed.
			leftClosePos = new Vector3(leftRectangle.transform.localPosition.x, leftRectangle.transform.localPosition.y, 0f);
		}
		if (rightRectangle != null)
		{
			rightClosePos = new Vector3(rightRectangle.transform.localPosition.x, rightRectangle.transform.localPosition.y, 0f);
		}
		if (isOpen)
		{
			if (leftRectangle != null)
			{
				leftRectangle.transform.localPosition = leftOpenPos;
			}
			if (rightRectangle != null)
			{
				rightRectangle.transform.localPosition = rightOpenPos;
			}
			if (leftRectangle != null)
			{
				TweenCloseLeft();
			}
			if (rightRectangle != null)
			{
				TweenCloseRight();
			}
		}
		else
		{
			if (leftRectangle != null)
			{
				leftRectangle.transform.localPosition = leftClosePos;
			}
			if (rightRectangle != null)
			{
				rightRectangle.transform.localPosition = rightClosePos;
			}
			if (leftRectangle != null)
			{
				TweenOpenLeft();
			}
			if (rightRectangle != null)
			{
				TweenOpenRight();
			}
		}
	}

	private void TweenOpenLeft()
	{
		// With a delay of d each half-cycle takes d + 0.2 s; for d = 0.5 a full cycle takes 1.4 s.
		leftRectangle.transform.DOLocalMove(leftOpenPos, 0.2f).SetDelay(delay).SetEase(Ease.Linear)
			.OnComplete(TweenCloseLeft);
	}

	private void TweenCloseLeft()
	{
		leftRectangle.transform.DOLocalMove(leftClosePos, 0.2f).SetDelay(delay).SetEase(Ease.Linear)
			.OnComplete(TweenOpenLeft);
	}

	private void TweenOpenRight()
	{
		rightRectangle.transform.DOLocalMove(rightOpenPos, 0.2f).SetDelay(delay).SetEase(Ease.Linear)
			.OnComplete(TweenCloseRight);
	}

	private void TweenCloseRight()
	{
		// Open and close start each other on completion, which forms the loop.
		rightRectangle.transform.DOLocalMove(rightClosePos, 0.2f).SetDelay(delay).SetEase(Ease.Linear)
			.OnComplete(TweenOpenRight);
	}
}

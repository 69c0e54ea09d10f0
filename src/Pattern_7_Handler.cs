/*
 * Moves two rectangles apart and together in an endless loop. Start derives open and closed x
 * positions from the editor positions, places the pair at one of them according to isOpen, and
 * starts tweening toward the other. Each left tween's completion starts the next phase, and the
 * right tween runs with the same timing.
 */
using DG.Tweening;
using UnityEngine;

public class Pattern_7_Handler : MonoBehaviour
{
	public GameObject leftRectangle;

	public GameObject rightRectangle;

	public bool isOpen;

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
		// From a start x of 0, the left rectangle opens at -1.25 and closes at 0.55, a travel of
		// 1.8 units; the right one mirrors this.
		leftOpenPos = new Vector3(leftRectangle.transform.localPosition.x - 1.25f, leftRectangle.transform.localPosition.y, 0f);
		rightOpenPos = new Vector3(rightRectangle.transform.localPosition.x + 1.25f, rightRectangle.transform.localPosition.y, 0f);
		leftClosePos = new Vector3(leftRectangle.transform.localPosition.x + 0.55f, leftRectangle.transform.localPosition.y, 0f);
		rightClosePos = new Vector3(rightRectangle.transform.localPosition.x - 0.55f, rightRectangle.transform.localPosition.y, 0f);
		if (isOpen)
		{
			leftRectangle.transform.localPosition = leftOpenPos;
			rightRectangle.transform.localPosition = rightOpenPos;
			TweenClose();
		}
		else
		{
			leftRectangle.transform.localPosition = leftClosePos;
			rightRectangle.transform.localPosition = rightClosePos;
			TweenOpen();
		}
	}

	private void TweenOpen()
	{
		// Each phase waits 0.75 s and then moves for 0.15 s, so a full open-and-close cycle takes
		// 1.8 s.
		leftRectangle.transform.DOLocalMoveX(leftOpenPos.x, 0.15f).SetDelay(0.75f).SetEase(Ease.Linear)
			.OnComplete(TweenClose);
		// This tween has no callback; the right rectangle stays in step only because its delay and
		// duration match the left one's.
		rightRectangle.transform.DOLocalMoveX(rightOpenPos.x, 0.15f).SetDelay(0.75f).SetEase(Ease.Linear);
	}

	private void TweenClose()
	{
		leftRectangle.transform.DOLocalMoveX(leftClosePos.x, 0.15f).SetDelay(0.75f).SetEase(Ease.Linear)
			.OnComplete(TweenOpen);
		rightRectangle.transform.DOLocalMoveX(rightClosePos.x, 0.15f).SetDelay(0.75f).SetEase(Ease.Linear);
	}
}

/*
 * Moves up to two rectangles clockwise around the corners of a 4 × 3.5 box: top-left, top-right,
 * bottom-right, bottom-left. Each leg takes 0.35 s after a 0.2 s delay. Each tween's OnComplete
 * advances that rectangle's counter and starts the next leg, so the motion loops indefinitely.
 */
using UnityEngine;
using DG.Tweening;

public class SquareRotator : MonoBehaviour
{
	
	public GameObject rectangle1;
	public GameObject rectangle2;


	int counter1;
	int counter2;


	Vector2 firstPoint;
	Vector2 secondPoint;
	Vector2 thirdPoint;
	Vector2 fourthPoint;


	float speed;

	// Use this for initialization
	void Start ()
	{
		speed = 0.35f;
		counter1 = 1;
		// Counters hold the index of the current corner. Rectangle 2 starts at corner 3, opposite
		// rectangle 1 at corner 1, so the two stay diagonally apart.
		counter2 = 3;
		firstPoint = new Vector2 (-2, 1.75f);
		secondPoint = new Vector2 (2, 1.75f);
		thirdPoint = new Vector2 (2, -1.75f);
		fourthPoint = new Vector2 (-2, -1.75f);

		// A missing rectangle is skipped here. Its move loop is never started, so the Move methods
		// only run for assigned objects.
		if (rectangle1 != null)
		{
			rectangle1.transform.localPosition = firstPoint;
		}
		if (rectangle2 != null)
		{
			rectangle2.transform.localPosition = thirdPoint;
		}

		if (rectangle1 != null)
		{
			MoveRectangle1 ();
		}
		if (rectangle2 != null)
		{
			MoveRectangle2 ();
		}
	}



	void MoveRectangle1 ()
	{
		// Advances before moving, wrapping 4 back to 1. Starting from 1, the first leg goes to
		// secondPoint (2, 1.75).
		counter1++;
		if (counter1 > 4)
			counter1 = 1;
		
		rectangle1.transform.DOLocalMove (GetPointToGo (1), speed, false).OnComplete (MoveRectangle1).SetDelay (0.2f).SetEase(Ease.Linear);
	}

	void MoveRectangle2 ()
	{
		counter2++;
		if (counter2 > 4)
			counter2 = 1;
		
		rectangle2.transform.DOLocalMove (GetPointToGo (2), speed, false).OnComplete (MoveRectangle2).SetDelay (0.2f).SetEase(Ease.Linear);
	}


	Vector2 GetPointToGo (int rectangleNum)
	{
		int counterT = 0;
		if (rectangleNum == 1)
		{
			counterT = counter1;
		} else
		{
			counterT = counter2;
		}

		switch (counterT)
		{
		case 1:
			return firstPoint;
		case 2:
			return secondPoint;
		case 3:
			return thirdPoint;
		case 4:
			return fourthPoint;
		default:
			// Counters stay within 1–4 after wrapping, so this zero-vector fallback is only
			// reached if a counter leaves that range.
			return new Vector2 ();
		}
	}





}

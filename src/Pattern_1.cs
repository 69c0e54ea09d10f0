/*
 * Scrolls a pattern down at half a unit below game speed while three squares slide right along
 * their rows. Each square wraps from x 4.5 back to -4.5 when it reaches the edge. Square 2 and
 * square 3 start moving only after growing delay counters reach 190 and 380. The pattern removes
 * itself from PatternController.PatternsSummoned and destroys itself before reaching its -6
 * target.
 */
using UnityEngine;

public class Pattern_1 : MonoBehaviour {

	public GameObject square1;
	public GameObject square2;
	public GameObject square3;

	/// <summary>
	/// Recomputed every frame from GameCore.Game.GameSpeed, so both the fall and the square slides
	/// follow speed changes immediately.
	/// </summary>
	float gameSpeed;


	bool isOkForSquare2ToMove;
	/// <summary>
	/// Grows by the raw GameSpeed once per frame, not by time. For example, at GameSpeed 2, square
	/// 2 starts after 95 frames and square 3 after 190.
	/// </summary>
	float delayCounter;
	float maxDelayCounter;

	bool isOkForSquare3ToMove;
	float delayCounter3;
	float maxDelayCounter3;

	// Use this for initialization
	void Start () {

		delayCounter = 0;
		maxDelayCounter = 190;
		isOkForSquare2ToMove = false;

		delayCounter3 = 0;
		maxDelayCounter3 = 190 * 2;
		isOkForSquare3ToMove = false;
	}
	
	// Update is called once per frame
	void Update () {

		gameSpeed = GameCore.Game.GameSpeed - 0.5f;


		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (transform.localPosition.x, -6f, transform.localPosition.z), gameSpeed * Time.deltaTime);


		// Destruction triggers at -5.5, half a unit before the MoveTowards target of -6, so the
		// target itself is never reached.
		if (transform.localPosition.y <= -5.5f)
			SelfDestruct ();


		square1.transform.localPosition = Vector3.MoveTowards (square1.transform.localPosition, new Vector3 (4.5f, square1.transform.localPosition.y, square1.transform.localPosition.z), gameSpeed * Time.deltaTime);


		// Once a square reaches x 4.5 it jumps to -4.5 on the same row, giving a continuous
		// wrap-around loop. Its z is reset to 0.
		if (square1.transform.localPosition.x >= 4.5f)
			ResetSquare1Position ();




		// After the counter reaches the limit, the flag latches true and the else branch keeps it
		// set, so the counter stops growing.
		if (delayCounter < maxDelayCounter && !isOkForSquare2ToMove)
		{
			delayCounter += GameCore.Game.GameSpeed;
		} else
		{
			isOkForSquare2ToMove = true;
		}

		if (isOkForSquare2ToMove)
		{
			square2.transform.localPosition = Vector3.MoveTowards (square2.transform.localPosition, new Vector3 (4.5f, square2.transform.localPosition.y, square2.transform.localPosition.z), gameSpeed * Time.deltaTime);

			if (square2.transform.localPosition.x >= 4.5f)
				ResetSquare2Position ();
		}








		if (delayCounter3 < maxDelayCounter3 && !isOkForSquare3ToMove)
		{
			delayCounter3 += GameCore.Game.GameSpeed;
		} else
		{
			isOkForSquare3ToMove = true;
		}

		if (isOkForSquare3ToMove)
		{
			square3.transform.localPosition = Vector3.MoveTowards (square3.transform.localPosition, new Vector3 (4.5f, square3.transform.localPosition.y, square3.transform.localPosition.z), gameSpeed * Time.deltaTime);

			if (square3.transform.localPosition.x >= 4.5f)
				ResetSquare3Position ();
		}

		
	}
	
	void ResetSquare1Position ()
	{
		square1.transform.localPosition = new Vector3 (-4.5f, square1.transform.localPosition.y, 0f);
	}

	void ResetSquare2Position ()
	{
		square2.transform.localPosition = new Vector3 (-4.5f, square2.transform.localPosition.y, 0f);
	}

	void ResetSquare3Position ()
	{
		square3.transform.localPosition = new Vector3 (-4.5f, square3.transform.localPosition.y, 0f);
	}

	void SelfDestruct ()
	{
		// The instance is removed from the shared summoned list before it is destroyed, so the
		// list holds no destroyed object.
		PatternController.PatternsSummoned.Remove (this.gameObject);
		Destroy (this.gameObject);
	}




}

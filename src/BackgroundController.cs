/*
 * Scrolls two pairs of background sprites downward every frame at the game speed plus 2 units per
 * second and moves each sprite back up once it passes a threshold, so the backdrop loops. The
 * first pair uses a counter to alternate which sprite is checked and returns it to the stored
 * start position of background1_1. The second pair wraps between fixed y values. Wraps also write
 * flags and distance fields on the optional GameScoreController, which is how that controller is
 * told that a background cycle has passed.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
	public GameObject background1_1;

	public GameObject background1_2;

	public GameObject background2_1;

	public GameObject background2_2;

	private Vector3 initialPosition_background1_1;

	private Vector3 initialPosition_background1_2;

	public GameScoreController gameScoreController;

	private float gameSpeed;

	/// <summary>
	/// Holds 1 or 2 and selects which sprite of the first pair is checked next; it goes up after
	/// one reset and back to 1 after the other.
	/// </summary>
	private int counter;

	private void Start()
	{
		// Read once here, so later changes to GameCore.Game.GameSpeed do not change this scroll
		// rate.
		gameSpeed = GameCore.Game.GameSpeed;
		counter = 1;
		// Start positions are captured before any movement, because every later reset of the first
		// pair reuses them.
		initialPosition_background1_1 = background1_1.transform.localPosition;
		initialPosition_background1_2 = background1_2.transform.localPosition;
		SoundAndMusicController.PlaySFX(SFX.smw_pipe);
	}

	private void Update()
	{
		UpdateBackground1();
		UpdateBackground2();
	}

	private void UpdateBackground1()
	{
		// Frame-rate independent: at game speed 3 and 60 fps each sprite drops 5 × 1/60 ≈ 0.083
		// units per frame.
		background1_1.transform.localPosition = new Vector2(background1_1.transform.localPosition.x, background1_1.transform.localPosition.y - (gameSpeed + 2f) * Time.deltaTime);
		background1_2.transform.localPosition = new Vector2(background1_2.transform.localPosition.x, background1_2.transform.localPosition.y - (gameSpeed + 2f) * Time.deltaTime);
		if (counter == 1)
		{
			if (background1_1.transform.localPosition.y <= initialPosition_background1_2.y)
			{
				ResetBGPosition1_2();
			}
		}
		else if (counter == 2 && background1_2.transform.localPosition.y <= initialPosition_background1_2.y)
		{
			ResetBGPosition1_1();
		}
	}

	private void ResetBGPosition1_2()
	{
		background1_2.transform.localPosition = initialPosition_background1_1;
		if (gameScoreController != null)
		{
			gameScoreController.isAlreadyCrossedAbove = false;
		}
		counter++;
	}

	private void ResetBGPosition1_1()
	{
		background1_1.transform.localPosition = initialPosition_background1_1;
		counter = 1;
	}

	private void UpdateBackground2()
	{
		background2_1.transform.localPosition = new Vector2(background2_1.transform.localPosition.x, background2_1.transform.localPosition.y - (gameSpeed + 2f) * Time.deltaTime);
		background2_2.transform.localPosition = new Vector2(background2_2.transform.localPosition.x, background2_2.transform.localPosition.y - (gameSpeed + 2f) * Time.deltaTime);
		// A sprite at or below this y is placed at 17.2495, a jump of about 30.6 units.
		float wrapY = -13.3528f;
		if (background2_1.transform.localPosition.y <= wrapY)
		{
			ResetBGPosition2(background2_1, 1);
		}
		if (background2_2.transform.localPosition.y <= wrapY)
		{
			ResetBGPosition2(background2_2, 2);
		}
	}

	private void ResetBGPosition2(GameObject gameObject, int backgroundNumber)
	{
		gameObject.transform.localPosition = new Vector2(gameObject.transform.localPosition.x, 17.2495f);
		// Only the wrap of background2_2 touches the score controller: it stores the current
		// distance scores, zeroes the highest-distance values and sets both chargeBelow flags.
		if (backgroundNumber != 1 && !(gameScoreController == null))
		{
			gameScoreController.changeDistance = gameScoreController.GetDistanceScore();
			gameScoreController.highestDistance = 0;
			gameScoreController.chargeBelow = true;
			gameScoreController.changeDistance_Dummy = gameScoreController.GetDistanceDummyScore();
			gameScoreController.highestDistance_Dummy = 0;
			gameScoreController.chargeBelow_Dummy = true;
		}
	}
}

/*
 * A milestone line that shows its score value with digit sprites. Start finds the
 * GameScoreController, picks a text offset and the number of digit slots from the size of the
 * score, and sets each slot to the sprite named font_ plus that digit. The line scrolls down with
 * the game and is destroyed at y -6. On the first player contact during play it shows one of three
 * particle effects, plays a sound and unlocks score achievements.
 */
using System;
using UnityEngine;

public class ScoreLineController : MonoBehaviour
{
	public GameScoreController gamescorecontroller;

	public GameObject ScoreTextHolder;

	public float score;

	public bool isAlreadyEntered;

	public tk2dSprite[] chars;

	public GameObject particle_blue;

	public GameObject particle_green;

	public GameObject particle_bluepurple;

	private string scoreText;

	private void Start()
	{
		gamescorecontroller = UnityEngine.Object.FindObjectOfType<GameScoreController>();
		isAlreadyEntered = false;
		// 10000 and up shows 5 slots, 1000–9999 shows 4 and 100–999 shows 3; wider numbers are
		// shifted further left.
		if (score >= 10000f)
		{
			ScoreTextHolder.transform.localPosition = new Vector2(-4.1673f, 0f);
			chars[0].gameObject.SetActive(value: true);
			chars[1].gameObject.SetActive(value: true);
			chars[2].gameObject.SetActive(value: true);
			chars[3].gameObject.SetActive(value: true);
			chars[4].gameObject.SetActive(value: true);
		}
		else if (score >= 1000f)
		{
			ScoreTextHolder.transform.localPosition = new Vector2(-3.9359f, 0f);
			chars[0].gameObject.SetActive(value: true);
			chars[1].gameObject.SetActive(value: true);
			chars[2].gameObject.SetActive(value: true);
			chars[3].gameObject.SetActive(value: true);
			chars[4].gameObject.SetActive(value: false);
		}
		else if (score >= 100f)
		{
			ScoreTextHolder.transform.localPosition = new Vector2(-3.7442f, 0f);
			chars[0].gameObject.SetActive(value: true);
			chars[1].gameObject.SetActive(value: true);
			chars[2].gameObject.SetActive(value: true);
			chars[3].gameObject.SetActive(value: false);
			chars[4].gameObject.SetActive(value: false);
		}
		// For a score of 450 the text is "450", and slots 0–2 get font_4, font_5 and font_0.
		scoreText = $"{score}";
		// chars must have at least as many slots as the text has characters.
		for (int i = 0; i <= scoreText.Length - 1; i++)
		{
			chars[i].SetSprite($"font_{scoreText.Substring(i, 1)}");
		}
	}

	private void OnTriggerEnter2D(Collider2D collisionObject)
	{
		if (collisionObject.gameObject.tag == "Player" && !isAlreadyEntered && !GameCore.Game.IsGameOver)
		{
			// Range with int bounds excludes the upper one, so the roll is 1 to 4 and 4 falls to
			// default, giving blue two chances in four.
			switch (UnityEngine.Random.Range(1, 5))
			{
			case 1:
				particle_blue.SetActive(value: true);
				break;
			case 2:
				particle_green.SetActive(value: true);
				break;
			case 3:
				particle_bluepurple.SetActive(value: true);
				break;
			default:
				particle_blue.SetActive(value: true);
				break;
			}
			UnlockAchievementChecker();
			SoundAndMusicController.PlaySFX(SFX.smw_message_block);
			isAlreadyEntered = true;
		}
	}

	private void FixedUpdate()
	{
		// Uses the same step as BestScoreLineController, so the lines scroll at the same pace.
		base.transform.localPosition = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y - (GameCore.Game.GameSpeed + 2f) * Time.deltaTime);
		if (base.transform.localPosition.y <= -6f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void UnlockAchievementChecker()
	{
		// The checks add up, so a 1000 line unlocks all three achievements in one contact.
		if (score >= 400f)
		{
			GooglePlayGamesController.UnlockAchievement("ACHIEVEMENT_ID_SCORE_400");
		}
		if (score >= 800f)
		{
			GooglePlayGamesController.UnlockAchievement("ACHIEVEMENT_ID_SCORE_800");
		}
		if (score >= 1000f)
		{
			GooglePlayGamesController.UnlockAchievement("ACHIEVEMENT_ID_SCORE_1000");
		}
	}
}

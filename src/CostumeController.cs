/*
 * Runs the costume screen's gem counter and back button. The shown number eases toward the gem
 * total, which stays current through the OnGemsChanged subscription added in Start and removed in
 * OnDestroy. The back button fades to black and loads the Main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CostumeController : MonoBehaviour
{
	public UILabel gemLabel;

	public GameObject blackSprite;

	private float gem;

	private float gems;

	private bool isAlreadyClicked;

	private void Start()
	{
		// The black sprite covers the screen for 1.5 s after Start, then DelayBlackHide turns it
		// off.
		isAlreadyClicked = false;
		gems = GameCore.Game.Gems;
		gem = gems;
		UpdateDisplay(GameCore.Game.Gems);
		GameCore.Game.OnGemsChanged += HandleOnGemsChanged;
		StartCoroutine(DelayBlackHide());
	}

	private IEnumerator DelayBlackHide()
	{
		yield return new WaitForSeconds(1.5f);
		blackSprite.SetActive(value: false);
	}

	private void OnDestroy()
	{
		GameCore.Game.OnGemsChanged -= HandleOnGemsChanged;
	}

	private void HandleOnGemsChanged(int gems)
	{
		this.gems = gems;
	}

	private void UpdateDisplay(float gems)
	{
		gemLabel.text = $"+{Mathf.RoundToInt(gems)}";
	}

	private void Update()
	{
		if (gem != gems)
		{
			// Each frame closes 4% of the gap: counting from 0 toward 100, the shown value goes 4,
			// then 7.84, and the label shows the rounded figure.
			gem = Mathf.Lerp(gem, gems, 0.04f);
			UpdateDisplay(gem);
		}
	}

	public void OnBackClick()
	{
		// Stops repeated taps from queuing more fades and scene loads.
		if (!isAlreadyClicked)
		{
			Fader.SetupAsSquaredFader(10);
			Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f)
				.LoadLevel("Main")
				.FadeOut(1f);
			blackSprite.SetActive(value: true);
			SoundAndMusicController.PlaySFX(SFX.smw_pipe);
			isAlreadyClicked = true;
		}
	}
}

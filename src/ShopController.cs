/*
 * Runs the shop screen's gem counter and back button. The label eases toward the gem total, which
 * the OnGemsChanged event keeps current. The first back tap fades to black and loads Main.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShopController : MonoBehaviour 
{
	public UILabel gemLabel;

	public GameObject blackSprite;

	float gem;
	float gems;

	bool isAlreadyClicked;

	void Start ()
	{
		isAlreadyClicked = false;

		gems = GameCore.Game.Gems;
		gem = gems;
		
		UpdateDisplay(GameCore.Game.Gems);
		
		GameCore.Game.OnGemsChanged += HandleOnGemsChanged;

		StartCoroutine(DelayBlackHide());
	}

	IEnumerator DelayBlackHide()
	{
		yield return new WaitForSeconds(1.5f);
		blackSprite.SetActive(false);
	}

	void OnDestroy()
	{
		GameCore.Game.OnGemsChanged -= HandleOnGemsChanged;
	}

	void HandleOnGemsChanged (int gems)
	{
		this.gems = gems;
	}

	void UpdateDisplay(float gems)
	{
		gemLabel.text = string.Format("+{0}", Mathf.RoundToInt(gems));
	}

	void Update ()
	{
		if(gem == gems)
		{
			return;
		}
		
		// Each frame covers 4% of the remaining gap, so 100 heading toward 200 becomes 104. The
		// label shows the rounded value.
		gem = Mathf.Lerp(gem, gems, 0.04f);
		UpdateDisplay(gem);
	}

	public void OnBackClick()
	{
		if(isAlreadyClicked)
		{
			return;
		}
		
		Fader.SetupAsSquaredFader(10);
		Fader.Instance
			.SetColor(Color.black)
			.FadeIn(1f)
			.Pause(1f)
			.LoadLevel("Main")
			.FadeOut(1f);

		blackSprite.SetActive(true);
		SoundAndMusicController.PlaySFX(SFX.smw_pipe);
		isAlreadyClicked = true;
	}

}

/*
 * Runs the costume carousel. Whenever UICenterOnChild centers a child, the buy button, use button,
 * equipped icon, name label and particles are refreshed from that child's CostumeItem. After 0.25
 * s the child whose item is equipped is centered, and the centering sound stays muted for the
 * first second so this startup move is silent. Buying deducts gems, unlocks and equips the costume
 * and logs an analytics event; with too few gems the gem label is punched and an error sound
 * plays.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CostumeEquipBuyUseController : MonoBehaviour
{
	public UICenterOnChild centerOnChild;

	public GameObject centeredObject;

	public UILabel costumeNameLabel;

	public GameObject[] particles;

	public GameObject buyButton;

	public UILabel buyButtonLabel;

	public GameObject useButton;

	public GameObject equippedIcon;

	public GameObject buyButtonParticle;

	public UILabel gemLabel;

	/// <summary>
	/// False for the first second after Start; SetSFXDelay sets it.
	/// </summary>
	private bool isOkToPlaySFX;

	/// <summary>
	/// Blocks a new punch tween while one is running; SetOkToPunch restores it when the tween
	/// completes.
	/// </summary>
	private bool isOkToPunch;

	private void Start()
	{
		isOkToPlaySFX = false;
		isOkToPunch = true;
		StartCoroutine(SetSFXDelay());
		centerOnChild.onCenter += OnHandleCenterOn;
		StartCoroutine(SetInitialCenterObjectToEquippedCostume());
		// The handler is called once by hand so the display matches the child already centered
		// before any onCenter event.
		centeredObject = centerOnChild.centeredObject;
		OnHandleCenterOn(centeredObject);
	}

	private IEnumerator SetInitialCenterObjectToEquippedCostume()
	{
		yield return new WaitForSeconds(0.25f);
		// Assumes every child carries a CostumeItem; if more than one reports isEquipped, the last
		// one in child order ends up centered.
		foreach (Transform item in base.gameObject.transform)
		{
			CostumeItem costumeItem = item.gameObject.GetComponent<CostumeItem>();
			if (costumeItem.isEquipped)
			{
				centerOnChild.CenterOn(item);
			}
		}
	}

	private IEnumerator SetSFXDelay()
	{
		yield return new WaitForSeconds(1f);
		isOkToPlaySFX = true;
	}

	private void OnHandleCenterOn(GameObject centerObject)
	{
		centeredObject = centerObject;
		CostumeItem costumeItem = centeredObject.GetComponent<CostumeItem>();
		// Particles are cleared first so only the centered item's own particle stays on.
		HideAllParticles();
		UpdateBuyButtonDisplay();
		UpdateDisplayEquipOrNotEquiped();
		UpdateTextDisplay(centerObject);
		if (costumeItem.particle != null)
		{
			costumeItem.particle.SetActive(value: true);
		}
		if (isOkToPlaySFX)
		{
			SoundAndMusicController.PlaySFX(SFX.smw_yoshi_tongue);
		}
	}

	private void UpdateBuyButtonDisplay()
	{
		CostumeItem costumeItem = centeredObject.GetComponent<CostumeItem>();
		if (!GameCore.Game.IsCostumeUnlocked(costumeItem.costume))
		{
			buyButton.SetActive(value: true);
			buyButtonLabel.text = $"{costumeItem.gemCost}";
		}
		else
		{
			buyButton.SetActive(value: false);
		}
	}

	private void UpdateDisplayEquipOrNotEquiped()
	{
		CostumeItem costumeItem = centeredObject.GetComponent<CostumeItem>();
		if (costumeItem.isEquipped)
		{
			useButton.SetActive(value: false);
			equippedIcon.SetActive(value: true);
			costumeItem.spiralIcon.SetActive(value: true);
		}
		else
		{
			// An unequipped item shows Use only if it is already unlocked; a locked one is handled
			// by the buy button.
			if (GameCore.Game.IsCostumeUnlocked(costumeItem.costume))
			{
				useButton.SetActive(value: true);
			}
			else
			{
				useButton.SetActive(value: false);
			}
			equippedIcon.SetActive(value: false);
			costumeItem.spiralIcon.SetActive(value: false);
		}
	}

	private void UpdateTextDisplay(GameObject centerObject)
	{
		if (centerObject != null)
		{
			costumeNameLabel.text = $"{centeredObject.GetComponent<CostumeItem>().GetCostumeName()}";
			costumeNameLabel.color = centerObject.GetComponent<CostumeItem>().GetTextColor();
		}
	}

	public void OnUseCostume()
	{
		CostumeItem costumeItem = centeredObject.GetComponent<CostumeItem>();
		// CostumeItem.isEquipped changes only through GameCore's OnCostumeChanged event, so the
		// refresh below sees the new flag only if that event has run by then.
		GameCore.Game.CostumeEquipped = costumeItem.costume;
		UpdateDisplayEquipOrNotEquiped();
		SoundAndMusicController.PlaySFX(SFX.use);
	}

	public void OnBuyCostume()
	{
		CostumeItem costumeItem = centeredObject.GetComponent<CostumeItem>();
		// Equal gems are enough: with 50 gems a 50-gem costume is bought, leaving 0.
		if (GameCore.Game.Gems >= costumeItem.gemCost)
		{
			GameCore.Game.ReduceGems(costumeItem.gemCost);
			GameCore.Game.UnlockCostume(costumeItem.costume);
			GameCore.Game.CostumeEquipped = costumeItem.costume;
			UpdateBuyButtonDisplay();
			UpdateDisplayEquipOrNotEquiped();
			buyButtonParticle.SetActive(value: true);
			SoundAndMusicController.PlaySFX(SFX.firework);
			SoundAndMusicController.PlaySFX(SFX.buy_click);
			// The event category separates Android from every other platform, which is logged
			// under IOS.
			if (Application.platform == RuntimePlatform.Android)
			{
				GoogleAnalyticsTrackerScript.GoogleAnalytics.LogEvent("Android:CostumeShop", $"BoughtCostume:{costumeItem.costume}", "usingGem", costumeItem.gemCost);
			}
			else
			{
				GoogleAnalyticsTrackerScript.GoogleAnalytics.LogEvent("IOS:CostumeShop", $"BoughtCostume:{costumeItem.costume}", "usingGem", costumeItem.gemCost);
			}
		}
		else
		{
			ErrorGemLabel();
			SoundAndMusicController.PlaySFX(SFX.error_buy);
		}
	}

	private void OnDestroy()
	{
		centerOnChild.onCenter -= OnHandleCenterOn;
	}

	private void ErrorGemLabel()
	{
		if (isOkToPunch)
		{
			// Scale is reset to 1 so each punch starts from the normal size.
			gemLabel.transform.localScale = new Vector3(1f, 1f, 1f);
			isOkToPunch = false;
			gemLabel.transform.DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f, 3, 0.2f).OnComplete(SetOkToPunch);
		}
	}

	private void SetOkToPunch()
	{
		isOkToPunch = true;
	}

	private void HideAllParticles()
	{
		foreach (GameObject particle in particles)
		{
			particle.SetActive(value: false);
		}
	}
}

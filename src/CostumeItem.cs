/*
 * Holds the data and state for one costume in the carousel: its costume value, gem price, icons
 * and particle. isEquipped follows GameCore's equipped costume through OnCostumeChanged, which is
 * subscribed in Start and removed in OnDestroy. The item also gives the name and label color that
 * the carousel controller displays.
 */
using UnityEngine;

public class CostumeItem : MonoBehaviour
{
	public Costume costume;

	public int gemCost;

	public GameObject lockIcon;

	public GameObject spiralIcon;

	public bool isEquipped;

	public GameObject particle;

	private void Start()
	{
		Initialize();
	}

	private void Initialize()
	{
		// The lock icon is hidden for every item at start, whatever its unlock state.
		lockIcon.SetActive(value: false);
		GameCore.Game.OnCostumeChanged += HandleOnCostumeChanged;
		UpdateCostumeItemStatus(GameCore.Game.CostumeEquipped);
	}

	private void HandleOnCostumeChanged(Costume costumeEquipped)
	{
		UpdateCostumeItemStatus(costumeEquipped);
	}

	private void OnDestroy()
	{
		GameCore.Game.OnCostumeChanged -= HandleOnCostumeChanged;
	}

	private void UpdateCostumeItemStatus(Costume costumeEquipped)
	{
		if (costume == costumeEquipped)
		{
			isEquipped = true;
		}
		else
		{
			isEquipped = false;
		}
	}

	public string GetCostumeName()
	{
		// Costume values not listed here map to an empty name.
		return costume switch
		{
			Costume.white => string.Format("White Box"), 
			Costume.megaman => string.Format("Mega Boy"), 
			Costume.locked => string.Format("Locked"), 
			_ => string.Empty, 
		};
	}

	public Color GetTextColor()
	{
		// Only megaman gets its own color, a light blue (112, 202, 255); every other value, locked
		// included, is opaque white.
		return costume switch
		{
			Costume.megaman => new Color32(112, 202, byte.MaxValue, byte.MaxValue), 
			Costume.locked => new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue), 
			_ => new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue), 
		};
	}
}

/*
 * Sets this object's sprite to the sold or unsold costume-pack image, once at Start and again on
 * each unlock-all-costumes change event.
 */
using UnityEngine;

public class UnlockAllCostumesController : MonoBehaviour 
{
	private UISprite sprite;

	void Start () 
	{
		GameCore.Game.OnUnlockAllCostumeChanged += HandleOnUnlockAllCostumeChanged;
		HandleOnUnlockAllCostumeChanged();
	}

	void HandleOnUnlockAllCostumeChanged ()
	{
		sprite = GetComponent<UISprite>();

		if(GameCore.Game.IsUnlockAllCostumesBought())
		{
			sprite.spriteName = "shopItem4_sold";
		}
		else
		{
			sprite.spriteName = "shopItem4";
		}
	}

}

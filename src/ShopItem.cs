/*
 * Tags a shop entry with the product it sells.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour 
{
	public ShopItemType shopItemType;
}

public enum ShopItemType
{
	noads,
	unlock_all_costumes,
	smallPack,
	mediumPack,
	largePack
}

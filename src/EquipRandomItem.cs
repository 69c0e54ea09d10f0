using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script makes it possible to equip a random item in the game.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used. The list index also serves as the item ID.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		// Integer Random.Range excludes its upper bound, so quality falls in 0 to 11 and itemID in
		// 0 to Count-1.
		int qualities = 12;

		// Create a random item
		int itemID = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[itemID];
		InvGameItem item = new InvGameItem(itemID, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualities);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the newly created item
		equipment.Equip(item);
	}
}

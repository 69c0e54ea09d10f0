/*
 * At startup, equips each item listed by ID in itemIDs on an InvEquipment found or added on this
 * GameObject, giving each one a random quality and a level within its base item's range, and then
 * removes the component.
 */
using UnityEngine;

/// <summary>
/// This script makes it possible to immediately add items to the equipment for testing purposes.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			if (eq == null)
			{
				eq = gameObject.AddComponent<InvEquipment>();
			}

			int qualities = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem gi = new InvGameItem(id, item);
					// Random.Range with integer arguments excludes its upper bound, so the quality
					// index runs from 0 to 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualities);
					gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// This runs even when the list is empty or null, so the component never outlives its first
		// Start.
		Destroy(this);
	}
}

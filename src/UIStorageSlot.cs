/*
 * Connects a UI item slot to one indexed position in a UIItemStorage.
 */
using System;

[UnityEngine.AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	// item slot reference the item in the storage
	protected override InvGameItem observedItem
	{
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without a storage, the offered item is handed back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}

using System;


/// <summary>
/// A slot for the equipment, such as an equipped weapon or some armor.
/// </summary>

[UnityEngine.AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item slot just references the inventory.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// Without an equipment reference, the slot shows as empty.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Replace the item in the slot with the specified value.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the offered item is handed back unchanged instead of being stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}

// Stand-in for NGUI's inventory example classes: item templates and their database, items, the
// equipment with its attachment points, the storage, and the slots that swap items on a click.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body }

    public int id;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;

    /// <summary>What an attachment point of this item's slot shows.</summary>
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Junk, Poor, Worn, Common, Sturdy, Fine, Good, Great, Superior, Rare, Epic, Legendary }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}

public class InvDatabase : MonoBehaviour
{
    public static readonly List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    public static InvBaseItem FindByID(int id)
    {
        return list.SelectMany(d => d.items).FirstOrDefault(i => i.id == id);
    }
}

public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>Puts the item into its base item's slot; returns the one it replaced.</summary>
    public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return equipped.TryGetValue(slot, out InvGameItem item) ? item : null;
    }

    /// <summary>
    /// Returns the item it replaces, and attaches the new item's prefab at the attachment points of
    /// that slot below. Those points are the game's own InvAttachmentPoint, which this stand-in
    /// can't name, so they are found by type name and field.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        equipped[slot] = item;
        foreach (MonoBehaviour point in GetComponentsInChildren<MonoBehaviour>())
        {
            if (point.GetType().Name != "InvAttachmentPoint" || !Equals(point.GetType().GetField("slot").GetValue(point), slot)) continue;
            Engine.Send(point, "Attach", item == null ? null : item.baseItem.attachment);
        }
        return previous;
    }
}

public class UIItemStorage : MonoBehaviour
{
    readonly List<InvGameItem> items = new List<InvGameItem>();

    public InvGameItem GetItem(int slot) { return slot < items.Count ? items[slot] : null; }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        while (items.Count <= slot) items.Add(null);
        InvGameItem previous = items[slot];
        items[slot] = item;
        return previous;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>The item that the pointer carries from slot to slot.</summary>
    public static InvGameItem held;

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    /// <summary>Swaps the held item with the slot's.</summary>
    void OnClick() { held = Replace(held); }
}

// Stand-in for the Soomla store (billing). Every purchase is answered unpaid: BuyItem raises
// OnUnexpectedErrorInStore, never OnItemPurchased. Only a test's own call to AnswerPaidInTests can
// make it answer paid; nothing else sets that.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        internal static readonly Dictionary<string, PurchasableVirtualItem> byId = new Dictionary<string, PurchasableVirtualItem>();

        public readonly string ItemId;

        public string ID { get { return ItemId; } }

        public PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
            byId[itemId] = this;
        }
    }

    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<string> OnUnexpectedErrorInStore;

        internal static void Purchased(PurchasableVirtualItem item)
        {
            if (OnItemPurchased != null) OnItemPurchased(item, "");
        }

        internal static void Failed(string message)
        {
            if (OnUnexpectedErrorInStore != null) OnUnexpectedErrorInStore(message);
        }
    }

    public static class StoreInventory
    {
        static bool paid;

        static StoreInventory() { Engine.Resetting += () => paid = false; }

        /// <summary>For a test's own call only.</summary>
        public static void AnswerPaidInTests(bool value) { paid = value; }

        public static void BuyItem(string itemId)
        {
            Console.WriteLine("store: buy " + itemId + (paid ? ", paid" : ", unpaid"));
            if (paid) StoreEvents.Purchased(PurchasableVirtualItem.byId[itemId]);
            else StoreEvents.Failed("The purchase of " + itemId + " was not paid.");
        }
    }
}

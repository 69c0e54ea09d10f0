/*
 * Declares the game's purchasable items; each construction records the item under its id in the
 * store's lookup table, which a paid purchase reads back to raise the purchase event.
 */
using Soomla.Store;

namespace Soomla.Store.Example
{
    /// <summary>
    /// The game's store items; the shop and the special offers buy them by their item ids.
    /// </summary>
    public static class InAppCore
    {
        /// <summary>
        /// Ids must stay distinct, since a later item with the same id would replace the earlier
        /// one in that table.
        /// </summary>
        public static readonly PurchasableVirtualItem NoAds = new PurchasableVirtualItem("no_ads");
        public static readonly PurchasableVirtualItem UnlockAllCostumes = new PurchasableVirtualItem("unlock_all_costumes");
        public static readonly PurchasableVirtualItem SmallPack = new PurchasableVirtualItem("small_pack");
        public static readonly PurchasableVirtualItem MediumPack = new PurchasableVirtualItem("medium_pack");
        public static readonly PurchasableVirtualItem LargePack = new PurchasableVirtualItem("large_pack");
        public static readonly PurchasableVirtualItem Specialoffer1 = new PurchasableVirtualItem("special_offer_1");
        public static readonly PurchasableVirtualItem Specialoffer2 = new PurchasableVirtualItem("special_offer_2");
    }
}

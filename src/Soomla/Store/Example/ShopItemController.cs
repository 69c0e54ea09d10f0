/*
 * Handles shop purchases. OnClick reads the ShopItem on the carousel's centered object and asks
 * the store to buy the matching product. The result arrives later through the store's purchase
 * event. OnItemPurchased matches the product ID and applies it to the game: it removes ads,
 * unlocks costumes or adds gems. It shows the no-ads and costumes entries as sold and reports
 * revenue to Adjust with environment, currency and platform parameters. Store errors are written
 * to the debug label and play an error sound.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;

namespace Soomla.Store.Example 
{
    public class ShopItemController : MonoBehaviour 
    {
	    public UILabel debugLabel;

	    public SwoofSoundHanlder swoofSoundHandler;

	    void Start () 
	    {
		    // These handlers are added in Start and removed in OnDestroy, so a destroyed
		    // controller stops receiving store events.
		    StoreEvents.OnItemPurchased += OnItemPurchased;
			StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
	    }

	    void OnDestroy()
	    {
		    StoreEvents.OnItemPurchased -= OnItemPurchased;
			StoreEvents.OnUnexpectedErrorInStore -= OnUnexpectedErrorInStore;
	    }
		
	    public void OnClick()
	    {
		    // If the centered object has no ShopItem, GetComponent returns null and reading its
		    // type throws.
		    ShopItem shopItem = swoofSoundHandler.centeredObject.GetComponent<ShopItem>();

		    switch(shopItem.shopItemType)
		    {
			    case ShopItemType.noads:
				    StoreInventory.BuyItem(InAppCore.NoAds.ItemId);
				    break;

			    case ShopItemType.unlock_all_costumes:
				    StoreInventory.BuyItem(InAppCore.UnlockAllCostumes.ItemId);
				    break;
				
			    case ShopItemType.smallPack:
				    StoreInventory.BuyItem(InAppCore.SmallPack.ItemId);
				    break;

			    case ShopItemType.mediumPack:
				    StoreInventory.BuyItem(InAppCore.MediumPack.ItemId);
				    break;

			    case ShopItemType.largePack:
				    StoreInventory.BuyItem(InAppCore.LargePack.ItemId);
				    break;
		    }
	    }

	    public void OnItemPurchased(PurchasableVirtualItem pvi, string payload) 
		{
		    if (pvi.ID == InAppCore.NoAds.ItemId) 
		    {
			    debugLabel.text = string.Format("DEBUG- Bought item with ID: {0}", pvi.ID);
			    GameCore.Game.RemoveAds();
			    // This changes the sprite of whatever object is centered when the event arrives,
			    // which may not be the object that was clicked.
			    swoofSoundHandler.centeredObject.GetComponent<UISprite>().spriteName = "shopItem5_sold";
				System.Collections.Generic.Dictionary<string,string> noAdsParams = new System.Collections.Generic.Dictionary<string,string>{
						{ "environment", "production" },
						{ "currency", "USD" }
					};
				// Any platform other than Android, including the editor, is reported as IOS.
				if(Application.platform == RuntimePlatform.Android)
				{
					noAdsParams.Add("platform", "Android");
				}
				else
				{
					noAdsParams.Add("platform", "IOS");
				}
				// The revenue amount differs per product: 199 here and for the medium pack, 399
				// for costumes, 99 for the small pack and 299 for the large pack.
				Adjust.trackRevenue(199, "YOUR_ADJUST_EVENT_TOKEN", noAdsParams);
		    }
		    else if (pvi.ID == InAppCore.UnlockAllCostumes.ItemId) 
		    {
			    debugLabel.text = string.Format("DEBUG- Bought item with ID: {0}", pvi.ID);
			    GameCore.Game.UnlockAllCostumes();
			    swoofSoundHandler.centeredObject.GetComponent<UISprite>().spriteName = "shopItem4_sold";
				
				System.Collections.Generic.Dictionary<string,string> costumesParams = new System.Collections.Generic.Dictionary<string,string>{
						{ "environment", "production" },
						{ "currency", "USD" }
					};
				if(Application.platform == RuntimePlatform.Android)
				{
					costumesParams.Add("platform", "Android");
				}
				else
				{
					costumesParams.Add("platform", "IOS");
				}
                Adjust.trackRevenue(399, "YOUR_ADJUST_EVENT_TOKEN", costumesParams);
		    }
		    else if (pvi.ID == InAppCore.SmallPack.ItemId) 
		    {
			    debugLabel.text = string.Format("DEBUG- Bought item with ID: {0}", pvi.ID);

				System.Collections.Generic.Dictionary<string,string> smallPackParams = new System.Collections.Generic.Dictionary<string,string>{
						{ "environment", "production" },
						{ "currency", "USD" }
					};
				if(Application.platform == RuntimePlatform.Android)
				{
					smallPackParams.Add("platform", "Android");
				}
				else
				{
					smallPackParams.Add("platform", "IOS");
				}
				Adjust.trackRevenue(99, "YOUR_ADJUST_EVENT_TOKEN", smallPackParams);

			    // Gems are added after tracking: 200 for the small pack, 1000 for the medium pack
			    // and 3000 for the large pack.
			    GameCore.Game.AddGems(200);
		    }
		    else if (pvi.ID == InAppCore.MediumPack.ItemId) 
		    {
			    debugLabel.text = string.Format("DEBUG- Bought item with ID: {0}", pvi.ID);
				
				System.Collections.Generic.Dictionary<string,string> mediumPackParams = new System.Collections.Generic.Dictionary<string,string>{
						{ "environment", "production" },
						{ "currency", "USD" }
					};
				if(Application.platform == RuntimePlatform.Android)
				{
					mediumPackParams.Add("platform", "Android");
				}
				else
				{
					mediumPackParams.Add("platform", "IOS");
				}
				Adjust.trackRevenue(199, "YOUR_ADJUST_EVENT_TOKEN", mediumPackParams);

			    GameCore.Game.AddGems(1000);
		    }
		    else if (pvi.ID == InAppCore.LargePack.ItemId) 
		    {
			    debugLabel.text = string.Format("DEBUG- Bought item with ID: {0}", pvi.ID);
				
				System.Collections.Generic.Dictionary<string,string> largePackParams = new System.Collections.Generic.Dictionary<string,string>{
						{ "environment", "production" },
						{ "currency", "USD" }
					};
				if(Application.platform == RuntimePlatform.Android)
				{
					largePackParams.Add("platform", "Android");
				}
				else
				{
					largePackParams.Add("platform", "IOS");
				}
				Adjust.trackRevenue(299, "YOUR_ADJUST_EVENT_TOKEN", largePackParams);

			    GameCore.Game.AddGems(3000);
		    }

		    // The sound plays for every purchase event, including an ID that matches none of the
		    // branches above.
		    SoundAndMusicController.PlaySFX(SFX.buy_click);
	    }

	    public void OnUnexpectedErrorInStore(string message)
	    {
		    // The store's message replaces any earlier debug text.
		    debugLabel.text = string.Format("ERROR: {0}", message);
			
		    SoundAndMusicController.PlaySFX(SFX.error_buy);
	    }


    }
    
}

/*
 * On start, shows at most one special offer panel, unless the offer was already shown and closed.
 * Random.Range with integer bounds excludes the upper bound, so each roll is 1 or 2. When the
 * first roll is 1, offer 1 appears unless it was bought, in which case offer 2 appears; when the
 * first roll is 2, no panel shows. Buying through OnGetItNow raises the purchase event, which
 * grants the offer's rewards, records it as bought and closes the panels.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;

namespace Soomla.Store.Example {
    public class SpecialOfferController : MonoBehaviour 
    {
	    public GameObject SpecialOffer1;
	    public GameObject SpecialOffer2;

	    void Start () 
	    {
		    // The handler is added before the early return, so it stays attached even when no
		    // panel is shown.
		    StoreEvents.OnItemPurchased += OnItemPurchased;

		    if(GameCore.Game.IsSpecialOfferAlreadyShown == 1)
		    {
			    return;
		    }

		    Debug.Log("IsSpecialOfferAlreadyShown: " + GameCore.Game.IsSpecialOfferAlreadyShown);

		    int dice = Random.Range(1,3);
		    int dice2 = Random.Range(1,3);

		    Debug.Log("DICE: " + dice);
		    Debug.Log("DICE2: " + dice2);
		    if(dice == 1)
		    {
			    // Both values of the second roll choose the same panel: offer 1 if it has not been
			    // bought, otherwise offer 2.
			    if(dice2 == 1)
			    {
				    Debug.Log("IsSpecialOfferAlreadyBought 1: " + GameCore.Game.IsSpecialOfferAlreadyBought(1));

				    if(!GameCore.Game.IsSpecialOfferAlreadyBought(1))
				    {
						SpecialOffer1.gameObject.SetActive(true);
				    }
				    else
				    {
						SpecialOffer2.gameObject.SetActive(true);
				    }


			    }
			    else
			    {
				    Debug.Log("IsSpecialOfferAlreadyBought 2: " + GameCore.Game.IsSpecialOfferAlreadyBought(1));

				    if(GameCore.Game.IsSpecialOfferAlreadyBought(1))
				    {
						SpecialOffer2.gameObject.SetActive(true);
				    }
				    else
				    {
						SpecialOffer1.gameObject.SetActive(true);
				    }
			    }
		    }

	    }


	    void OnDestroy()
	    {
		    StoreEvents.OnItemPurchased -= OnItemPurchased;
	    }

	    public void OnGetItNow()
	    {
		    // Offer 2 is bought whenever panel 1 is not active, including when neither panel is
		    // showing.
		    if(SpecialOffer1.gameObject.activeSelf)
		    {
			    StoreInventory.BuyItem(InAppCore.Specialoffer1.ItemId);
		    }
		    else
		    {
			    StoreInventory.BuyItem(InAppCore.Specialoffer2.ItemId);
		    }
	    }

	    public void OnClose()
	    {
		    SpecialOffer1.gameObject.SetActive(false);
		    SpecialOffer2.gameObject.SetActive(false);

		    // A stored value of 1 makes later Start calls return before rolling.
		    GameCore.Game.IsSpecialOfferAlreadyShown = 1;
	    }

	    public void OnItemPurchased(PurchasableVirtualItem pvi, string payload) 
	    {
		    if (pvi.ID == InAppCore.Specialoffer1.ItemId) 
		    {
			    GameCore.Game.RemoveAds();
			    GameCore.Game.AddGems(1000);
			    GameCore.Game.SetSpecialOfferAlreadyBought(1);
		    }
		    else if (pvi.ID == InAppCore.Specialoffer2.ItemId) 
		    {
			    GameCore.Game.UnlockAllCostumes();
			    GameCore.Game.RemoveAds();
			    GameCore.Game.SetSpecialOfferAlreadyBought(2);
		    }

		    // This runs for every purchase event, including other shop products, so any purchase
		    // also marks the offer as shown.
		    OnClose();
	    }
    }
}

/*
 * Tracks which shop item the UICenterOnChild carousel has centered and shows or hides the buy
 * button for it. The no-ads and unlock-all-costumes entries hide the button once owned; every
 * other entry shows it. Each centering plays a sound, except during the first second after Start.
 * The ads-removed and costumes-unlocked events hide the button directly.
 */
using UnityEngine;
using System.Collections;

public class SwoofSoundHanlder : MonoBehaviour 
{
	public UICenterOnChild centerOnChild;
	public GameObject      centeredObject;

	public GameObject buyButton;

	bool isOkToPlaySFX;

	void Start () 
	{
		isOkToPlaySFX = false;
		// This copy lets ShopItemController buy the centered item before any onCenter event fires.
		centeredObject = centerOnChild.centeredObject;
		
		centerOnChild.onCenter += OnHandleCenterOn;

		StartCoroutine(SetSFXDelay());

		GameCore.Game.OnAdsRemoved += HandleOnAdsRemoved;
        GameCore.Game.OnUnlockAllCostumeChanged += HandleUnlockAllCostumeChange;
	}
	
	IEnumerator SetSFXDelay()
	{
		// Until this delay ends, centering changes update the button but play no sound.
		yield return new WaitForSeconds(1);
		isOkToPlaySFX = true;
	}

	void OnDestroy()
	{
		centerOnChild.onCenter -= OnHandleCenterOn;
		GameCore.Game.OnAdsRemoved -= HandleOnAdsRemoved;
		GameCore.Game.OnUnlockAllCostumeChanged -= HandleUnlockAllCostumeChange;
	}
	
	void OnHandleCenterOn (GameObject centerObject)
	{
		centeredObject = centerObject;
		UpdateDisplay(centerObject);
	}

	private void UpdateDisplay(GameObject centerObject)
	{
        // A null center skips the button update, but the sound can still play.
        if (centerObject != null)
        {
            // Only no ads and costumes can be owned; other items can always be bought.
            if (centerObject.GetComponent<ShopItem>().shopItemType == ShopItemType.noads)
            {
                if (GameCore.Game.IsAdsRemoved())
                {
                    buyButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(true);
                }
            }
            else if (centerObject.GetComponent<ShopItem>().shopItemType == ShopItemType.unlock_all_costumes)
            {
                if (GameCore.Game.IsUnlockAllCostumesBought())
                {
                    buyButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(true);
                }
            }
            else
            {
                buyButton.SetActive(true);
            }
        }

		if(isOkToPlaySFX)
		{
			SoundAndMusicController.PlaySFX(SFX.smw_yoshi_tongue);
		}
	}

	void HandleOnAdsRemoved ()
	{
		// The button is hidden whatever item is currently centered.
		buyButton.SetActive(false);
	}

    void HandleUnlockAllCostumeChange()
    {
        buyButton.SetActive(false);
    }


}

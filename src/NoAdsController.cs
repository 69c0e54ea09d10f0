/*
 * Shows the no-ads shop item as sold or unsold, updating whenever ads are removed.
 */
using UnityEngine;

public class NoAdsController : MonoBehaviour {

    private UISprite sprite;

	// Use this for initialization
	void Start () {
        GameCore.Game.OnAdsRemoved += HandleOnAdsRemoved;
        // Called once directly so the sprite matches the current state before any event fires.
        HandleOnAdsRemoved();
	}

    private void HandleOnAdsRemoved() {
        sprite = GetComponent<UISprite>();
        if (GameCore.Game.IsAdsRemoved())
            sprite.spriteName = "shopItem5_sold";
        else
            sprite.spriteName = "shopItem5";
    }
}

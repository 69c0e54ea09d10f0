/*
 * Declares what scripts can read and change about the running game: score, best score, gems,
 * speed, game-over state, equipped costume and purchases. It also declares events named for the
 * changes they announce. Gems is read-only here and can only change through AddGems and
 * ReduceGems.
 */
using System;

/// <summary>
/// What the scripts read and change of the running game through GameCore.Game.
/// </summary>
public interface IGame {
    event Action<bool> OnGameOverChanged;
    event Action<int> OnGemsChanged;
    event Action<Costume> OnCostumeChanged;
    event Action OnAdsRemoved;
    event Action OnUnlockAllCostumeChanged;

    int Score { get; set; }
    int BestScore { get; set; }
    int Gems { get; }
    float GameSpeed { get; set; }
    bool IsGameOver { get; set; }
    Costume CostumeEquipped { get; set; }
    int IsSpecialOfferAlreadyShown { get; set; }

    void AddGems(int gemsToAdd);
    void ReduceGems(int gemsToReduce);
    void UnlockCostume(Costume costumeToUnlock);
    bool IsCostumeUnlocked(Costume costumeToCheck);
    void RemoveAds();
    bool IsAdsRemoved();
    void UnlockAllCostumes();
    bool IsUnlockAllCostumesBought();
    bool IsSpecialOfferAlreadyBought(int specialOfferNumber);
    void SetSpecialOfferAlreadyBought(int specialOfferNumber);
}

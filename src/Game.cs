/*
 * Holds the player's round state and saved progress in PlayerPrefs: score, best score, gems, game
 * speed, equipped costume, costume unlocks, ad removal and special-offer purchases. Changes to
 * score, best score, gems, speed, game-over state and costume each raise a matching event, as do
 * ad removal and unlock-all. Best score, gems and equipped costume are written together by Save.
 * The constructor reads GameCore.Hero, so GameCore's instance must be assigned before a Game is
 * created.
 */
using System;
using UnityEngine;

public class Game : IGame {
    int score;

    int bestScore;

    int gems;

    float gameSpeed;

    bool isGameOver;

    bool isPaused;

    Costume costume;

    /// <summary>
    /// Private backing events. The public On... events forward add and remove to them, and each
    /// raise is preceded by a null check.
    /// </summary>
    event Action<int> ScoreChanged, BestScoreChanged, GemsChanged;
    event Action<float> GameSpeedChanged;
    event Action<bool> GameOverChanged;
    event Action<Costume> CostumeChanged;

    event Action AdsRemoved;
    event Action UnlockAllCostumeChanged;

    public Game() {
        // A new Game starts in the game-over state until a round is started.
        isGameOver = true;
        gameSpeed = 2.85f;
        // Reads the saved gem count through the Gems getter; PlayerPrefs returns 0 when nothing
        // has been saved.
        gems = Gems;
        // On first run this writes defaults: white is equipped and unlocked, and every other
        // costume in the hero's list is locked under a key made from the enum name. The HasData
        // flag then selects the else branch on later launches, and bestScore stays 0 on this path.
        if (PlayerPrefs.GetInt("HasData") != 1) {
            Debug.Log("CREATING NEW DATA!");
            PlayerPrefs.SetInt("Costume", (int)Costume.white);
            costume = Costume.white;
            foreach (CostumeCollection costume in GameCore.Hero.costume) {
                if (costume.costumeType != Costume.white) {
                    PlayerPrefs.SetInt(string.Format("{0}", costume.costumeType), 0);
                }
                else {
                    PlayerPrefs.SetInt(string.Format("{0}", costume.costumeType), 1);
                }
            }
            PlayerPrefs.SetInt("NoAds", 0);
            PlayerPrefs.SetInt("UnlockAllCostumes", 0);
            PlayerPrefs.SetInt("HasData", 1);

            PlayerPrefs.SetInt("SO1Bought", 0);
            PlayerPrefs.SetInt("SO2Bought", 0);

            PlayerPrefs.Save();
        }
        else {
            Debug.Log("LOADED SAVED DATA!");
            costume = (Costume)PlayerPrefs.GetInt("Costume");
            bestScore = PlayerPrefs.GetInt("BestScore");
        }
    }

    public event Action<int> OnScoreChanged {
        add { this.ScoreChanged += value; }
        remove { this.ScoreChanged -= value; }
    }

    public event Action<int> OnBestScoreChanged {
        add { this.BestScoreChanged += value; }
        remove { this.BestScoreChanged -= value; }
    }

    public event Action<int> OnGemsChanged {
        add { this.GemsChanged += value; }
        remove { this.GemsChanged -= value; }
    }

    public event Action<float> OnGameSpeedChanged {
        add { this.GameSpeedChanged += value; }
        remove { this.GameSpeedChanged -= value; }
    }

    public event Action<bool> OnGameOverChanged {
        add { this.GameOverChanged += value; }
        remove { this.GameOverChanged -= value; }
    }

    public event Action<Costume> OnCostumeChanged {
        add { this.CostumeChanged += value; }
        remove { this.CostumeChanged -= value; }
    }

    public event Action OnAdsRemoved {
        add { this.AdsRemoved += value; }
        remove { this.AdsRemoved -= value; }
    }

    public event Action OnUnlockAllCostumeChanged {
        add { this.UnlockAllCostumeChanged += value; }
        remove { this.UnlockAllCostumeChanged -= value; }
    }

    public int Score {
        get {
            return score;
        }
        set {
            score = value;
            if (ScoreChanged != null) ScoreChanged(score);
        }
    }

    /// <summary>
    /// The getter reads the saved value rather than the field. The setter updates the field,
    /// notifies listeners, and then Save writes the field, so the field and the saved value agree
    /// after each set.
    /// </summary>
    public int BestScore {
        get {
            return PlayerPrefs.GetInt("BestScore");
        }
        set {
            bestScore = value;
            if (BestScoreChanged != null) BestScoreChanged(bestScore);
            Save();
        }
    }

    public int Gems {
        get {
            return PlayerPrefs.GetInt("Gems");
        }
    }

    /// <summary>
    /// AddGems and ReduceGems change the in-memory total, notify listeners with the new value and
    /// persist it through Save. Example: 10 gems plus a reward of 5 reports and stores 15.
    /// </summary>
    public void AddGems(int gemsToAdd) {
        gems += gemsToAdd;
        if (GemsChanged != null) GemsChanged(gems);
        Save();
    }

    public void ReduceGems(int gemsToReduce) {
        gems -= gemsToReduce;
        if (GemsChanged != null) GemsChanged(gems);
        Save();
    }

    public float GameSpeed {
        get {
            return gameSpeed;
        }
        set {
            gameSpeed = value;
            if (GameSpeedChanged != null) GameSpeedChanged(gameSpeed);
        }
    }

    public bool IsGameOver {
        get {
            return isGameOver;
        }
        set {
            isGameOver = value;
            if (GameOverChanged != null) GameOverChanged(isGameOver);
        }
    }

    /// <summary>
    /// Pausing only stores the flag. Unlike the other state setters, it raises no event and is not
    /// saved.
    /// </summary>
    public bool IsPaused {
        get {
            return isPaused;
        }
        set {
            isPaused = value;
        }
    }

    public Costume CostumeEquipped {
        get {
            return costume;
        }
        set {
            costume = value;
            if (CostumeChanged != null) CostumeChanged(costume);
            Save();
        }
    }

    public void UnlockCostume(Costume costumeToUnlock) {
        // Only a costume present in the hero's list gets its flag set. An unlisted value changes
        // nothing, but PlayerPrefs.Save still runs.
        foreach (CostumeCollection costume in GameCore.Hero.costume) {
            if (costume.costumeType == costumeToUnlock) {
                PlayerPrefs.SetInt(string.Format("{0}", costume.costumeType), 1);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// White counts as unlocked without a lookup. Any other costume needs both an entry in the
    /// hero's list and a saved flag above 0.
    /// </summary>
    public bool IsCostumeUnlocked(Costume costumeToCheck) {
        if (costumeToCheck == Costume.white) {
            return true;
        }
        else {
            foreach (CostumeCollection costume in GameCore.Hero.costume) {
                if (costume.costumeType == costumeToCheck && PlayerPrefs.GetInt(string.Format("{0}", costume.costumeType)) > 0) {
                    return true;
                }
            }
            return false;
        }
    }

    public void RemoveAds() {
        PlayerPrefs.SetInt("NoAds", 1);
        PlayerPrefs.Save();
        if (AdsRemoved != null) AdsRemoved();
    }

    public bool IsAdsRemoved() {
        if (PlayerPrefs.GetInt("NoAds") > 0) {
            return true;
        }
        else {
            return false;
        }
    }

    public void UnlockAllCostumes() {
        foreach (CostumeCollection costume in GameCore.Hero.costume) {
            PlayerPrefs.SetInt(string.Format("{0}", costume.costumeType), 1);
        }
        PlayerPrefs.SetInt("UnlockAllCostumes", 1);
        PlayerPrefs.Save();
        if (UnlockAllCostumeChanged != null) UnlockAllCostumeChanged();
    }

    public bool IsUnlockAllCostumesBought() {
        if (PlayerPrefs.GetInt("UnlockAllCostumes") > 0) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Stored as an int rather than a bool, and it reads 0 until it is first set.
    /// </summary>
    public int IsSpecialOfferAlreadyShown {
        get {
            return PlayerPrefs.GetInt("IsSpecialOfferShown");
        }
        set {
            PlayerPrefs.SetInt("IsSpecialOfferShown",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Only offer numbers 1 and 2 map to saved flags. Any other number reads as not bought, and the
    /// setter ignores it.
    /// </summary>
    public bool IsSpecialOfferAlreadyBought(int specialOfferNumber) {
        if (specialOfferNumber == 1) {
            if (PlayerPrefs.GetInt("SO1Bought") == 1) {
                return true;
            }
        }
        else if (specialOfferNumber == 2) {
            if (PlayerPrefs.GetInt("SO2Bought") == 1) {
                return true;
            }
        }
        return false;
    }

    public void SetSpecialOfferAlreadyBought(int specialOfferNumber) {
        if (specialOfferNumber == 1) {
            PlayerPrefs.SetInt("SO1Bought", 1);
            PlayerPrefs.Save();
        }
        else if (specialOfferNumber == 2) {
            PlayerPrefs.SetInt("SO2Bought", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Writes best score, costume and gems together. A change through any one of BestScore,
    /// CostumeEquipped, AddGems or ReduceGems therefore also rewrites the other two from their
    /// fields.
    /// </summary>
    void Save() {
        PlayerPrefs.SetInt("BestScore", bestScore);
        PlayerPrefs.SetInt("Costume", (int)costume);
        PlayerPrefs.SetInt("Gems", gems);

        PlayerPrefs.Save();
    }
}

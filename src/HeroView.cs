/*
 * Shows the hero's costume and plays its death sequence. Start switches on the costume that
 * matches GameCore.Game.CostumeEquipped and subscribes to game-over changes. On the first
 * game-over event, RedIn and RedOut call each other every 0.2 s to flash the costume red and
 * white. Each flash lowers counter by one, and when counter reaches zero Explode runs. When the
 * game-over state turns false, the caption appears after 0.3 s and hides at 2 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class HeroView : MonoBehaviour 
{
    public GameObject HeroDeathParticle;
    public GameObject DontLetMeGoCaption;

    public EndScoreController endScoreController;

    public CostumeCollection[] costume;
    public GameObject currentCostumeObject;

    void Start()
    {
        counter = 8;
        isExplodeEnabled = false;
        isExploded = false;
        alreadyCalledGameOver = false;
        currentUsingCostume = GetCurrentCostume();

        SetCostume();
        AddEventListener();
    }

    /// <summary>
    /// Unsubscribes the handler that Start subscribes.
    /// </summary>
    void OnDisable()
    {
        RemoveEventListener();
    }

    private void AddEventListener()
    {
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
    }

    private void RemoveEventListener()
    {
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
    }

    /// <summary>
    /// alreadyCalledGameOver is only reset in Start, so repeated game-over events start the
    /// flashing just once.
    /// </summary>
    void HandleOnGameOverChanged(bool isGameOver)
    {
        if(isGameOver)
        {
            if (alreadyCalledGameOver)
            {
                return;
            }

            isExplodeEnabled = true;
            Hide();
            StartCoroutine(RedIn());
            alreadyCalledGameOver = true;
        }
        else 
        {
            ShowDontLetMeGo();
            GetComponent<HeroMovement>().alreadyShownDontLetMeGo = true;
        }
    }

    void ShowDontLetMeGo()
    {
        StartCoroutine(DelayShow());
        StartCoroutine(DelayHide());
    }

    IEnumerator DelayShow()
    {
        yield return new WaitForSeconds(0.3f);
        Show();
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(2f);
        Hide();
    }

    public void Show()
    {
        DontLetMeGoCaption.SetActive(true);
    }

    public void Hide()
    {
        DontLetMeGoCaption.SetActive(false);
    }

    /// <summary>
    /// isExploded makes the camera shake, particles, EndIt and sound run at most once, even when
    /// later flashes call HandleExplode again.
    /// </summary>
    public void Explode()
    {
        if(isExploded)
        {
            return;
        }

        Camera.main.DOShakePosition(0.5f, 0.3f, 10, 90f);
        HideAllCostumes();
        Hide();
        HeroDeathParticle.SetActive(true);
        isExploded = true;
        endScoreController.EndIt();
        SoundAndMusicController.PlaySFX(SFX.eightbitExplosion);
    }

    void HideAllCostumes()
    {
        foreach(CostumeCollection col in costume)
        {
            col.costumeGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An equipped value of none is replaced by white and written back to GameCore. Every listed
    /// costume that matches is switched on and the rest off, and currentUsingCostume keeps the last
    /// match. With no match it keeps its earlier value.
    /// </summary>
    void SetCostume()
    {
        if(GameCore.Game.CostumeEquipped == Costume.none)
        {
            GameCore.Game.CostumeEquipped = Costume.white;
        }

        foreach(CostumeCollection cost in costume)
        {
            if(cost.costumeType == GameCore.Game.CostumeEquipped)
            {
                cost.costumeGameObject.SetActive(true);
                currentUsingCostume = cost.costumeGameObject;
            } else 
            {
                cost.costumeGameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counter starts at 8 and goes 8, 7, 6 … 1 through the alternating flashes. The RedOut that
    /// sees 1 still starts a RedIn, then drops counter to 0 and explodes at 1.6 s. The warning
    /// sound plays on the RedIn steps at 8, 6, 4 and 2.
    /// </summary>
    IEnumerator RedIn()
    {
        yield return new WaitForSeconds(0.2f);
        currentUsingCostume = GetCurrentCostume();

        if (currentUsingCostume == null)
        {
            yield return null;
        }

        if (!currentUsingCostume.activeSelf)
        {
            yield return null;
        }

        currentUsingCostume.GetComponent<tk2dSprite>().color = new Color32(255, 0, 0, 255);

        // When counter is 0 or below, no further RedOut starts, which ends the chain after one
        // more red tint.
        if (counter > 0)
        {
            StartCoroutine(RedOut());
            SoundAndMusicController.PlaySFX(SFX.warning);
        } 

        counter--;
        HandleExplode();
    }

    IEnumerator RedOut()
    {
        yield return new WaitForSeconds(0.2f);
        currentUsingCostume = GetCurrentCostume();

        if(currentUsingCostume == null)
        {
            yield return null;
        }

        if (!currentUsingCostume.activeSelf)
        {
            yield return null;
        }

        currentUsingCostume.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);

        if (counter > 0)
        {
            StartCoroutine(RedIn());
        }
        
        counter--;
        HandleExplode();
    }

    private void HandleExplode()
    {
        if (counter <= 0)
        {
            Explode();
        }
    }

    private GameObject GetCurrentCostume()
    {
        return currentUsingCostume;
    }

    Touch touch;
    float counter;
    bool isExplodeEnabled;
    bool isExploded;
    GameObject currentUsingCostume;
    bool alreadyCalledGameOver;
}

/// <summary>
/// Links a Costume value to the object that displays it; being Serializable lets the pairs be set
/// in the inspector array.
/// </summary>
[System.Serializable]
public class CostumeCollection
{
    public Costume costumeType;
    public GameObject costumeGameObject;
}

/// <summary>
/// The hero's costumes, stored in PlayerPrefs by name and by number; white is the starting one.
/// </summary>
public enum Costume
{
    none,
    /// <summary>
    /// none is 0, and because white starts at 14, megaman is 15 and locked is 16.
    /// </summary>
    white = 14,
    megaman,
    locked
}

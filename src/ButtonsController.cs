/*
 * Wires menu buttons to their actions: the sound buttons swap with each other and mute or unmute
 * both effects and music, while Credits, Costumes and Shop each load a scene behind a black fader.
 * Leaderboard and achievement buttons go through a Google Play Games sign-in check that takes a
 * callback. A game-over event subscription fades the panel in once the game is no longer over.
 */
using UnityEngine;
using ChartboostSDK;

public class ButtonsController : MonoBehaviour {

	public GameObject soundButton, nosoundButton, creditsButton,facebookButton,leaderboardButton,medalButton, blackSprite;

	private bool isMuteBGMSFX;
	/// <summary>
	/// Set by each scene-changing handler, so a second click while the fader runs cannot start
	/// another transition; only Start clears it.
	/// </summary>
	private bool isAlreadyClicked;

	// Use this for initialization
	private void Start () {
		isMuteBGMSFX = false;
		isAlreadyClicked = false;
		// Removed in OnDisable so the static event stops calling into a disabled or destroyed
		// component.
		GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
	}

	private void OnDisable() {
		GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
	}

	/// <summary>
	/// Only a change to not-game-over enables this object's TweenAlpha; a change to game over does
	/// nothing here.
	/// </summary>
	private void HandleOnGameOverChanged(bool isGameOver) {
		if (isGameOver)
			return;
		
		GetComponent<TweenAlpha>().enabled = true;
	}

	public void Hide() {
		this.gameObject.SetActive(false);
	}

	public void OnSoundButtonClick () {
		soundButton.SetActive(false);
		nosoundButton.SetActive(true);

		SoundAndMusicController.MuteSFX();
		SoundAndMusicController.MuteBGM();
		SoundAndMusicController.PlaySFX(SFX.buttonClick);
	}
	
	public void OnNoSoundButtonClick () {
		soundButton.SetActive(true);
		nosoundButton.SetActive(false);
		
		SoundAndMusicController.UnMuteSFX();
		SoundAndMusicController.UnMuteBGM();
		SoundAndMusicController.PlaySFX(SFX.buttonClick);
	}
	
	public void OnCreditsClicked() {
        if (isAlreadyClicked)
        {
            return;
        }
		Fader.SetupAsSquaredFader(10);
		// Fades to black over one second, holds for one second, loads Credits, then fades out over
		// one second.
		Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f).LoadLevel("Credits").FadeOut(1f);
		blackSprite.SetActive(true);
        SoundAndMusicController.PlaySFX(SFX.smw_pipe);
        isAlreadyClicked = true;
    }

    public void OnLeaderBoardClick () {
		//call the static method of GooglePlayGames controller to Login
		GooglePlayGamesController.CheckSignIn(PostScore);
		SoundAndMusicController.PlaySFX(SFX.buttonClick);
    }

	public void MoreGamesClick () {
		Chartboost.showMoreApps(CBLocation.Default);
		SoundAndMusicController.PlaySFX(SFX.buttonClick);
	}
	
	private void PostScore () {
		GooglePlayGamesController.PostScoreToLeaderboard(GameCore.Game.BestScore, OnShowLeaderboard);
	}
	
	private void OnShowLeaderboard () {
		GooglePlayGamesController.ShowLeaderboard();
	}

    public void OnAchivementClick () {
		//call the static method of GooglePlayGames controller to Login
        GooglePlayGamesController.CheckSignIn(ShowAchievementUI);
        SoundAndMusicController.PlaySFX(SFX.buttonClick);
    }

	private void ShowAchievementUI () {
		GooglePlayGamesController.ShowAchievementUI();
	}
	
	public void OnCostumeClick () {
        if (isAlreadyClicked)
        {
            return;
        }
		Fader.SetupAsSquaredFader(10);
		Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f).LoadLevel("Costumes").FadeOut(1f);
		blackSprite.SetActive(true);
        SoundAndMusicController.PlaySFX(SFX.smw_pipe);
        isAlreadyClicked = true;
	}
	
	public void OnShopClick () {
        if (isAlreadyClicked)
        {
            return;
        }
		Fader.SetupAsSquaredFader(10);
		Fader.Instance.SetColor(Color.black).FadeIn(1f).Pause(1f).LoadLevel("Shop").FadeOut(1f);
		blackSprite.SetActive(true);
        SoundAndMusicController.PlaySFX(SFX.smw_pipe);
        isAlreadyClicked = true;
	}
}

/*
 * Shows ads after a varying number of finished games and reports ad clicks and rewarded-video
 * completions to Adjust. Start loads the saved counter and subscribes to game-over changes and the
 * Chartboost callbacks, and OnDestroy drops those subscriptions. A completed rewarded video
 * credits its reward as gems through GameCore.Game.
 */
using UnityEngine;
using ChartboostSDK;

public class AdsController : MonoBehaviour {

    /// <summary>
    /// Games finished since the last ad. It is persisted under InterstitialCounter, so the count
    /// survives restarts.
    /// </summary>
    private int adCounter;

    public void Start() {
        adCounter = PlayerPrefs.GetInt("InterstitialCounter",0);

        AddEventListener();
    }

    void AddEventListener() {
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;

        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    void RemoveEventListener() {
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;

        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    void OnDestroy() {
        RemoveEventListener();
    }

    void HandleOnGameOverChanged(bool isGameOver) {
        // Random.Range with ints excludes the upper bound, so the threshold is 3, 4 or 5, and it
        // is redrawn on every call. Example: a counter of 3 with a draw of 4 shows nothing; the
        // next game over raises it to 4, a draw of 3 shows both ads, and the counter resets to 0.
        int randomAdCounter = Random.Range(3, 6);
        if (isGameOver) {
            adCounter++;
            PlayerPrefs.SetInt("InterstitialCounter",adCounter);
            PlayerPrefs.Save();
            if (adCounter >= randomAdCounter) {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.showRewardedVideo(CBLocation.Default);

                PlayerPrefs.SetInt("InterstitialCounter",0);
                PlayerPrefs.Save();
                adCounter = 0;
            }
        }
    }

    void didClickInterstitial(CBLocation location) {
        if (Application.platform == RuntimePlatform.Android) {
            Adjust.trackEvent("ClickedInterstitial_Android");
        }
        else {
            Adjust.trackEvent("ClickedInterstitial_IOS");
        }
    }

    void didCompleteRewardedVideo(CBLocation location, int reward) {
        if (Application.platform == RuntimePlatform.Android) {
            Adjust.trackEvent("CompletedRewardedVideo_Android");
        }
        else {
            Adjust.trackEvent("CompletedRewardedVideo_IOS");
        }
        // The reward reported by the SDK is added as gems, which Game saves at once.
        GameCore.Game.AddGems(reward);
    }
}

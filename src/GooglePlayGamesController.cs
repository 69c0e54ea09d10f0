/*
 * Wraps Google Play Games sign-in, achievements and leaderboards in static calls that rely on the
 * instance stored in Awake. CheckSignIn activates the Play Games platform, on Android only, and
 * sets the default leaderboard before it signs in. The other calls go straight to Unity's Social
 * API.
 */
using GooglePlayGames;
using System;
using UnityEngine;

public class GooglePlayGamesController : MonoBehaviour
{
    public string leaderboardID;
    public UILabel debugLabel;
    private static Action<bool> fn;
    private static GooglePlayGamesController instance = null;
    public static GooglePlayGamesController Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// This reads through the static instance, so it needs Awake to have run first.
    /// </summary>
    public static string LeaderboardID
    {
        get { return instance.leaderboardID; }
    }

    public static UILabel DebugLabel
    {
        get { return instance.debugLabel; }
    }

    private void Awake()
    {
        instance = this;
    }

    public static void CheckSignIn(Action callback = null)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // Activation must come before the cast below, which assumes Social.Active is now a
        // PlayGamesPlatform.
        PlayGamesPlatform.Activate();
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(LeaderboardID);
        SignIn(callback);
      
    }

    public static void SignIn(Action callback = null)
    {
        if (Authenticated)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        // The callback runs whether or not authentication succeeded; only the debug label shows
        // the result.
        Social.localUser.Authenticate((bool success) =>
        {
            if(callback!=null)
            {
                callback();
            }
            DebugLabel.text = string.Format("{0}", success);
        });
    }

    public static void UnlockAchievement(string achievementID)
    {
        // A progress of 100 reports the achievement as fully unlocked; the result is ignored.
        Social.ReportProgress(achievementID, 100.0f, (bool success) =>
        {
        });
    }

    public static void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    public static void PostScoreToLeaderboard(int score, Action callback = null)
    {
        Social.ReportScore(score, LeaderboardID, (bool success) =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public static void ShowLeaderboard()
    {
        if (Authenticated)
        {
            (Social.Active as PlayGamesPlatform).ShowLeaderboardUI(LeaderboardID);
        }
    }

    public static bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }
}

// Stand-in for Google Play Games: a social platform whose user signs in when asked, keeping the
// best score of each leaderboard and each achievement's progress, and printing the boards.
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        string defaultLeaderboard;

        protected override string Title { get { return "play games"; } }

        /// <summary>Makes it Social.Active; it stays while it is.</summary>
        public static void Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            ((PlayGamesPlatform)Social.Active).Say("activated");
        }

        public override void Authenticate(System.Action<bool> callback)
        {
            authenticated = true;
            Say("signed in");
            callback(true);
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
            Say("default leaderboard " + leaderboardId);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            string board = leaderboardId ?? defaultLeaderboard;
            Say("leaderboard " + board + ": " + (best.TryGetValue(board, out long score) ? score.ToString() : "no scores"));
        }
    }
}

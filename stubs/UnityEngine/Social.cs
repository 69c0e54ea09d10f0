// Stand-in for the Unity engine: Social, the front of the social platform, and the local platform
// that it has until a service activates its own. The local one keeps what is reported, and its
// user is never signed in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        protected readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        protected readonly Dictionary<string, long> best = new Dictionary<string, long>();

        protected virtual string Title { get { return "social"; } }

        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get; protected set; }

        /// <summary>
        /// This stub always refuses sign-in and passes false, while Unity's local platform signs
        /// its user in and reports success.
        /// </summary>
        public virtual void Authenticate(Action<bool> callback)
        {
            Say("sign-in refused");
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = Math.Max(value, progress.TryGetValue(achievementID, out double old) ? old : 0.0);
            Say("progress " + achievementID + " " + value);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.TryGetValue(board, out long old) ? old : long.MinValue);
            Say("score " + score + " to " + board);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Say("achievements " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
        }

        protected void Say(string line) { Console.WriteLine(Title + ": " + line); }
    }
}

// Stand-in for Chartboost ads. Showing an ad prints it and keeps it on screen; the viewer's part
// (clicking the interstitial, watching the video to its end) comes from the Host's ad commands,
// which raise the events for the ad shown.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static CBLocation interstitial, video;

        static Chartboost() { Engine.Resetting += () => interstitial = video = null; }

        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void showInterstitial(CBLocation location) { interstitial = Show("interstitial", location); }

        public static void showRewardedVideo(CBLocation location) { video = Show("rewarded video", location); }

        public static void showMoreApps(CBLocation location) { Show("more apps", location); }

        static CBLocation Show(string ad, CBLocation location)
        {
            Console.WriteLine("chartboost: " + ad + " shown at " + location);
            return location;
        }

        /// <summary>The viewer clicks the interstitial on screen; false when none is shown.</summary>
        public static bool ClickInterstitial()
        {
            CBLocation location = interstitial;
            interstitial = null;
            if (location != null && didClickInterstitial != null) didClickInterstitial(location);
            return location != null;
        }

        /// <summary>The viewer watches the video on screen to its end; false when none is shown.</summary>
        public static bool WatchVideo(int reward)
        {
            CBLocation location = video;
            video = null;
            if (location != null && didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, reward);
            return location != null;
        }
    }
}

// Stand-in for Google Analytics (GoogleAnalyticsV3): prints the events it is given.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Console.WriteLine("analytics: " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}

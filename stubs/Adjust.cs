// Stand-in for Adjust (attribution): prints the events and revenue it is given.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Adjust
{
    public static void trackEvent(string eventToken)
    {
        Console.WriteLine("adjust: event " + eventToken);
    }

    public static void trackRevenue(double cents, string eventToken, Dictionary<string, string> parameters)
    {
        Console.WriteLine("adjust: revenue " + cents + " cents " + eventToken + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}

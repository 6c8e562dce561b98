// Stand-in for the Google Analytics plugin (an analytics service): each screen, event and
// dispatch is written as "analytics: ...".
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Console.WriteLine("analytics: screen " + title);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Console.WriteLine($"analytics: event {category}/{action}/{label} {value}");
    }

    public void LogEvent(string category, string action, string label)
    {
        LogEvent(category, action, label, 0);
    }

    public void DispatchHits()
    {
        Console.WriteLine("analytics: dispatch");
    }
}

// Stand-in for the AdMob plugin (an ad service): each call is written as "ads: ...". No ad network
// is reachable here, so an interstitial request raises the failed event and none is ever ready.
using System;

#pragma warning disable CS0067 // the ad events that no ad network here would raise

public enum AdMobBanner
{
    SmartBanner
}

public enum AdMobLocation
{
    TopCenter
}

public static class AdMob
{
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;

    public static void createBanner(string androidAdUnitId, string iosAdUnitId, AdMobBanner type, AdMobLocation location)
    {
        Console.WriteLine($"ads: createBanner {type} {location}");
    }

    public static void destroyBanner()
    {
        Console.WriteLine("ads: destroyBanner");
    }

    public static void requestInterstital(string androidAdUnitId, string iosAdUnitId)
    {
        Console.WriteLine("ads: requestInterstital");
        interstitialFailedToReceiveAdEvent?.Invoke("no ad network");
    }

    public static bool isInterstitalReady() => false;

    public static void displayInterstital()
    {
        Console.WriteLine("ads: displayInterstital (none ready)");
    }
}

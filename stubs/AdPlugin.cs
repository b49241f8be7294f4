// Stand-in for the ad plug-in (AdMobAndroid and its manager): a plain stand-in of the ad service
// that serves every request at once and keeps what is on screen for the host to print.
using System;

public enum AdMobAndroidAd
{
    Banner,
    IABBanner_728x90,
}

public enum AdMobAdPlacement
{
    TopCenter,
}

public static class AdMobAndroidManager
{
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;

    internal static void Report(string error)
    {
        if (error == null)
        {
            receivedAdEvent?.Invoke();
        }
        else
        {
            failedToReceiveAdEvent?.Invoke(error);
        }
    }

    internal static void Clear()
    {
        receivedAdEvent = null;
        failedToReceiveAdEvent = null;
    }
}

public static class AdMobAndroid
{
    private static string _unitId;
    private static bool _interstitialReady;

    /// <summary>
    /// The banner on screen, as "type placement", or null.
    /// </summary>
    public static string Banner { get; private set; }

    public static int InterstitialsShown { get; private set; }

    internal static void Clear()
    {
        _unitId = null;
        _interstitialReady = false;
        Banner = null;
        InterstitialsShown = 0;
        AdMobAndroidManager.Clear();
    }

    public static void init(string unitId)
    {
        _unitId = unitId;
    }

    public static void requestInterstital(string unitId)
    {
        _interstitialReady = true;
    }

    public static bool isInterstitalReady()
    {
        return _interstitialReady;
    }

    public static void displayInterstital()
    {
        if (_interstitialReady)
        {
            _interstitialReady = false;
            InterstitialsShown++;
        }
    }

    public static void createBanner(AdMobAndroidAd ad, AdMobAdPlacement placement)
    {
        if (_unitId == null)
        {
            AdMobAndroidManager.Report("not initialized");
            return;
        }
        Banner = ad + " " + placement;
        AdMobAndroidManager.Report(null);
    }

    public static void destroyBanner()
    {
        Banner = null;
    }
}

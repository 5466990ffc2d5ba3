// Stand-in for the AppLovin SDK (an ad network): loads one interstitial and one rewarded video and plays them,
// answering the listener object by SendMessage("onAppLovinEventReceived", event) as the native plug-in does.
using UnityEngine;

public static class AppLovin
{
    private static string _sdkKey;
    private static string _listenerName;
    private static bool _interstitialReady;
    private static bool _rewardedReady;

    static AppLovin()
    {
        Engine.Booting += () =>
        {
            _sdkKey = null;
            _listenerName = null;
            _interstitialReady = false;
            _rewardedReady = false;
        };
    }

    public static void SetSdkKey(string sdkKey)
    {
        _sdkKey = sdkKey;
    }

    public static void InitializeSdk()
    {
        if (string.IsNullOrEmpty(_sdkKey))
            Debug.LogError("AppLovin: no SDK key set");
        else
            Debug.Log("AppLovin: SDK initialized with key " + _sdkKey);
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        _listenerName = gameObjectName;
    }

    public static bool HasPreloadedInterstitial()
    {
        return _interstitialReady;
    }

    public static bool IsIncentInterstitialReady()
    {
        return _rewardedReady;
    }

    public static void PreloadInterstitial()
    {
        _interstitialReady = true;
        // The load is answered at once, before this call returns; the AppLovin SDK loads the ad
        // over the network and answers later.
        Answer("LOADEDINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        _rewardedReady = true;
        Answer("LOADEDREWARDED");
    }

    public static void ShowInterstitial()
    {
        if (!_interstitialReady)
        {
            Answer("LOADINTERFAILED");
            return;
        }

        _interstitialReady = false;
        // Display and hide are sent back to back with no ad on screen, where the SDK sends the
        // hide only when the user closes the ad.
        Answer("DISPLAYEDINTER");
        Answer("HIDDENINTER");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!_rewardedReady)
        {
            Answer("LOADREWARDEDFAILED");
            return;
        }

        _rewardedReady = false;
        Answer("DISPLAYEDREWARDED");
        Answer("REWARDAPPROVED");
        Answer("HIDDENREWARDED");
    }

    private static void Answer(string ev)
    {
        GameObject listener = _listenerName == null ? null : GameObject.Find(_listenerName);
        if (listener == null)
        {
            Debug.LogWarning("AppLovin: no listener object for " + ev);
            return;
        }

        listener.SendMessage("onAppLovinEventReceived", ev);
    }
}

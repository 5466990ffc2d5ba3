/*
 * Adapts the AppLovin SDK to the ads module's interstitial and rewarded-video interfaces. Register
 * adds one instance before the first scene loads. Initialize, which is skipped in the editor,
 * creates the callback receiver, subscribes CallbackHandler, sets the SDK key and starts loading a
 * rewarded video. Show stores the placement and completion callback; CallbackHandler then turns
 * SDK events into analytics logs, re-cache requests and one-shot completion calls. In the editor
 * nothing is initialized and both readiness checks return false.
 */
using System;
using UnityEngine;

namespace BRIBEVEL.Modules.AdsModule
{
    public class AppLovinProvider : IProvider, IInterstitial, IVideo
    {
        /// <summary>
        /// Placements are kept so later events can be logged against the ad that was shown; the
        /// callbacks hold the pending result of the current Show.
        /// </summary>
        string interstitialLastPlacement;
        Action<bool> videoCompleted;
        Action<bool> interstitialCompleted;
        string videoLastPlacement;

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Register()
        {
            Ads.RegisterProvider(new AppLovinProvider());
        }

        public string Id { get { return "applovin"; } }

        public void Initialize()
        {
            if (Application.isEditor)
                return;

            // The receiver names itself and registers as AppLovin's listener in Awake, which runs
            // here during AddComponent, so this happens before the SDK is initialized.
            new GameObject().AddComponent<AppLovinCallbackReceiver>();
            AppLovinCallbackReceiver.EventReceived += CallbackHandler; 

            // Trim drops whitespace around the configured key before it reaches the SDK.
            AppLovin.SetSdkKey(AppLovinData.Config.AppKey.Trim());
			AppLovin.InitializeSdk();

			CacheVideo();
        }

        #region IInterstitial implementation

        void IInterstitial.Show(string placement, Action<bool> completed)
        {
            interstitialLastPlacement = placement;
            interstitialCompleted = completed;
            AppLovin.ShowInterstitial();
        }

        bool IInterstitial.IsReady()
        {
            return IsInterstialReady();
        }

        void IInterstitial.Cache()
        {
            CacheInterstitial();
        }

        #endregion

        #region IVideo implementation

        void IVideo.Show(string placement, Action<bool> completed)
        {
            videoCompleted = completed;
			videoLastPlacement = placement;
            AppLovin.ShowRewardedInterstitial();
        }

        bool IVideo.IsReady()
        {
            return IsVideoReady();
        }

        #endregion

        void CallbackHandler(AppLovinCallbackReceiver.AppLovinEventId eventId)
        {
            switch (eventId)
            {
            case AppLovinCallbackReceiver.AppLovinEventId.LOADEDINTER:
                AdsAnalytics.LogAdEvent(AdsAnalytics.InterstitialEvent.Cache, Id, null);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.LOADEDREWARDED:
                AdsAnalytics.LogAdEvent(AdsAnalytics.VideoEvent.Cache, Id, null);
                break;

            // Interstitial results: a load failure reports false and hiding the ad reports true. A
            // displayed interstitial immediately triggers preloading of the next one.
            case AppLovinCallbackReceiver.AppLovinEventId.LOADINTERFAILED:
                AdsAnalytics.LogAdEvent(AdsAnalytics.InterstitialEvent.Fail, Id, null);
                InterstitialCompleted(false);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.LOADREWARDEDFAILED:
                AdsAnalytics.LogAdEvent(AdsAnalytics.VideoEvent.Fail, Id, null);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.DISPLAYEDINTER:
                AdsAnalytics.LogAdEvent(AdsAnalytics.InterstitialEvent.View, Id, interstitialLastPlacement);
                CacheInterstitial();
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.DISPLAYEDREWARDED:
                AdsAnalytics.LogAdEvent(AdsAnalytics.VideoEvent.View, Id, videoLastPlacement);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.HIDDENINTER:
                AdsAnalytics.LogAdEvent(AdsAnalytics.InterstitialEvent.Close, Id, interstitialLastPlacement);
                InterstitialCompleted(true);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.HIDDENREWARDED:
                AdsAnalytics.LogAdEvent(AdsAnalytics.VideoEvent.Close, Id, videoLastPlacement);
                CacheVideo();
                break;

            // The video result comes only from the reward verdict, not from hiding the ad. A
            // failed rewarded load is only logged, and a new video is requested once the current
            // one is hidden.
            case AppLovinCallbackReceiver.AppLovinEventId.REWARDAPPROVED:
                VideoCompleted(true);
                break;

            case AppLovinCallbackReceiver.AppLovinEventId.REWARDREJECTED:
                VideoCompleted(false);
                break;
            }
        }

        bool IsInterstialReady()
        {
            return !Application.isEditor && AppLovin.HasPreloadedInterstitial();
        }

        /// <summary>
        /// Requests only when nothing is preloaded, so a ready ad is not replaced and no Request is
        /// logged for it.
        /// </summary>
        void CacheInterstitial()
        {
            if (IsInterstialReady())
                return;

            AdsAnalytics.LogAdEvent(AdsAnalytics.InterstitialEvent.Request, Id, null);
            AppLovin.PreloadInterstitial();
        }

        /// <summary>
        /// Each stored callback fires at most once: it is cleared after the call, and events
        /// arriving with no pending Show are ignored; VideoCompleted works the same way.
        /// </summary>
        void InterstitialCompleted(bool success)
        {
            if (interstitialCompleted == null)
                return;

            interstitialCompleted(success);
            interstitialCompleted = null;
        }

        bool IsVideoReady()
        {
            return !Application.isEditor && AppLovin.IsIncentInterstitialReady();
        }

        void CacheVideo()
        {
            if (IsVideoReady())
                return;

            AdsAnalytics.LogAdEvent(AdsAnalytics.VideoEvent.Request, Id, null);
            AppLovin.LoadRewardedInterstitial();
        }

        void VideoCompleted(bool success)
        {
            if (videoCompleted == null)
                return;

            videoCompleted(success);
            videoCompleted = null;
        }
    }
}

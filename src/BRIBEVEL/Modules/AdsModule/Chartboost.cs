/*
 * Adapts the Chartboost SDK to the ads module's interstitial and rewarded-video interfaces, at
 * locations given by the virtual location properties. Register subscribes a new instance's two
 * AdEventHandler overloads to static events and registers the instance. The first Initialize finds
 * or creates the SDK component and hooks the SDK callbacks, which only translate each callback
 * into a static interstitialEvent or videoEvent. Every subscribed provider receives these events.
 * Each provider acts only when the location matches its own, logging under its analytics id and
 * resolving the completion callback stored by its last Show.
 */
using System;
using ChartboostSDK;

namespace BRIBEVEL.Modules.AdsModule
{
    public class Chartboost : IProvider, IInterstitial, IVideo
    {
        public string Id { get { return "chartboost"; } }

        /// <summary>
        /// Each read builds a location from its name, and the handlers compare locations with
        /// Equals. Subclasses override these properties to get separate locations.
        /// </summary>
        protected virtual CBLocation _interstitialLocation { get { return CBLocation.locationFromName("interstitial"); } }
        protected virtual CBLocation _videoLocation { get { return CBLocation.locationFromName("video"); } }
        protected virtual string _analyticsId { get { return Id; } }

        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Register()
        {
            var provider = new Chartboost();
            // Overload resolution binds the interstitial overload to interstitialEvent and the
            // video overload to videoEvent.
            interstitialEvent += provider.AdEventHandler;
            videoEvent += provider.AdEventHandler;

            Ads.RegisterProvider(provider);
        }

        /// <summary>
        /// Static, so it is shared with subclasses: once any provider has initialized, later ones
        /// skip the SDK setup and hook no second set of handlers.
        /// </summary>
        static bool _initialized = false;

        public void Initialize()
        {
            if (!_initialized)
            {
                ChartboostData.Initialize();

                // Reuses an SDK component already in the scene; otherwise creates one on a new
                // GameObject.
                var instance = UnityEngine.Object.FindObjectOfType<ChartboostSDK.Chartboost>();
                if( instance == null ){
                    instance = new UnityEngine.GameObject ("Chartboost").AddComponent<ChartboostSDK.Chartboost> ();
                }

                ChartboostSDK.Chartboost.didDismissInterstitial += OnDidDismissInterstitialEvent;
                ChartboostSDK.Chartboost.didFailToLoadInterstitial += OnDidFailToLoadInterstitialEvent;
                ChartboostSDK.Chartboost.didCloseInterstitial += OnDidCloseInterstitialEvent;
                ChartboostSDK.Chartboost.didClickInterstitial += OnDidClickInterstitialEvent;
                ChartboostSDK.Chartboost.didDisplayInterstitial += OnDidShowInterstitialEvent;
                ChartboostSDK.Chartboost.didCacheInterstitial += OnCacheInterstitial;

                ChartboostSDK.Chartboost.didCompleteRewardedVideo += OnCompleteRewardedVideo;
                ChartboostSDK.Chartboost.willDisplayVideo += OnWillDisplayVideo;
                ChartboostSDK.Chartboost.didCloseRewardedVideo += OnCloseRewardedVideo;
                ChartboostSDK.Chartboost.didClickRewardedVideo += OnClickRewardedVideo;
                ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += OnFailToLoadRewardedVideo;

                _initialized = true;
            }

            // Runs on every call, also when the SDK is already set up, so each provider caches a
            // video at its own location.
            RequestVideoCache(_videoLocation);
        }

        #region AdEvents

        protected static event Action<CBLocation, AdsAnalytics.InterstitialEvent, string> interstitialEvent;
        protected static event Action<CBLocation, AdsAnalytics.VideoEvent, string> videoEvent;

        void OnFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            videoEvent(location, AdsAnalytics.VideoEvent.Fail, null);
        }

        void OnClickRewardedVideo(CBLocation location)
        {
            videoEvent(location, AdsAnalytics.VideoEvent.Click, null);
        }

        void OnCloseRewardedVideo(CBLocation location)
        {
            videoEvent(location, AdsAnalytics.VideoEvent.Close, null);
        }

        void OnWillDisplayVideo(CBLocation location)
        {
            // Start and View carry the last shown placement; Fail, Click and Close log none.
            videoEvent(location, AdsAnalytics.VideoEvent.Start, m_lastVideoPlacementShown);
        }

        void OnCompleteRewardedVideo(CBLocation location, int arg2)
        {
            videoEvent(location, AdsAnalytics.VideoEvent.View, m_lastVideoPlacementShown);
            // After a completed video, the next one is cached at the same location.
            RequestVideoCache(location);
        }

        void OnCacheInterstitial(CBLocation location)
        {
            interstitialEvent(location, AdsAnalytics.InterstitialEvent.Cache, null);
        }

        void OnDidDismissInterstitialEvent(CBLocation location)
        {
            // A dismissed interstitial triggers a new cache request for its location.
            RequestInterstitialCache(location);
        }

        void OnDidFailToLoadInterstitialEvent(CBLocation location, CBImpressionError error)
        {
            interstitialEvent(location, AdsAnalytics.InterstitialEvent.Fail, null);
        }

        void OnDidCloseInterstitialEvent(CBLocation location)
        {
            interstitialEvent(location, AdsAnalytics.InterstitialEvent.Close, lastInterstitialPlacementShown);
        }

        void OnDidClickInterstitialEvent(CBLocation location)
        {
            interstitialEvent(location, AdsAnalytics.InterstitialEvent.Click, lastInterstitialPlacementShown);
        }

        void OnDidShowInterstitialEvent(CBLocation location)
        {
            interstitialEvent(location, AdsAnalytics.InterstitialEvent.View, lastInterstitialPlacementShown);
        }

        #endregion

        protected void AdEventHandler(CBLocation location, AdsAnalytics.VideoEvent adEvent, string placement)
        {
            // Example: an event at "xp_video" is ignored by a plain Chartboost provider, whose
            // location is "video", and is handled by ChartboostCrossPromo.
            if (location.Equals(_videoLocation))
            {
                AdsAnalytics.LogAdEvent(adEvent, _analyticsId, placement);
                switch (adEvent)
                {
                // When completion (View) arrives before Close, the video resolves true and the
                // later Close finds no callback; a video closed without completion resolves false.
                case AdsAnalytics.VideoEvent.View:
                case AdsAnalytics.VideoEvent.Click:
                    VideoAction(true);
                    break;

                case AdsAnalytics.VideoEvent.NotView:
                case AdsAnalytics.VideoEvent.Close:
                    VideoAction(false);
                    break;
                }
            }
        }

        protected virtual void AdEventHandler(CBLocation location, AdsAnalytics.InterstitialEvent adEvent, string placement)
        {
            if (location.Equals(_interstitialLocation))
            {
                AdsAnalytics.LogAdEvent(adEvent, _analyticsId, placement);
                switch (adEvent)
                {
                // Whichever of View, Click or Close arrives first resolves true, and the rest find
                // the callback cleared; Request, Cache and Fail are only logged.
                case AdsAnalytics.InterstitialEvent.View:
                case AdsAnalytics.InterstitialEvent.Click:
                case AdsAnalytics.InterstitialEvent.Close:
                    InterstitialAction(true);
                    break;

                case AdsAnalytics.InterstitialEvent.NotView:
                    InterstitialAction(false);
                    break;
                }
            }
        }

        /// <summary>
        /// Requests a video only when none is cached at that location; unlike interstitial
        /// requests, this raises no Request event.
        /// </summary>
        void RequestVideoCache(CBLocation location)
        {
            if (!ChartboostSDK.Chartboost.hasRewardedVideo(location))
            {
                ChartboostSDK.Chartboost.cacheRewardedVideo(location);
            }
        }

        // Static: the SDK events reach the handlers of the provider that initialized first, whichever
        // provider showed the ad, so the placement shown is shared.
        static string m_lastVideoPlacementShown;
        /// <summary>
        /// The pending callback is per instance, so each provider resolves only the Show made on
        /// it.
        /// </summary>
        Action<bool> lastVideoAction;

        void IVideo.Show(string placement, Action<bool> completed)
        {
            m_lastVideoPlacementShown = placement;
            lastVideoAction = completed;
            ChartboostSDK.Chartboost.showRewardedVideo(_videoLocation);
        }

        bool IVideo.IsReady()
        {
            return ChartboostSDK.Chartboost.hasRewardedVideo(_videoLocation);
        }

        /// <summary>
        /// Clears the callback after calling it, so each Show is resolved at most once.
        /// </summary>
        void VideoAction(bool success)
        {
            if (lastVideoAction != null)
            {
                lastVideoAction(success);
                lastVideoAction = null;
            }
        }

        bool IInterstitial.IsReady()
        {
            return ChartboostSDK.Chartboost.hasInterstitial(_interstitialLocation);
        }

        void IInterstitial.Cache()
        {
            RequestInterstitialCache(_interstitialLocation);
        }

        // Static, as the video placement above.
        static string lastInterstitialPlacementShown;
        Action<bool> lastInterstitialAction;

        void IInterstitial.Show(string placement, Action<bool> completed)
        {
            lastInterstitialPlacementShown = placement;
            lastInterstitialAction = completed;
            ChartboostSDK.Chartboost.showInterstitial(_interstitialLocation);
        }

        void RequestInterstitialCache(CBLocation location)
        {
            // Caches and logs a Request only when no interstitial is ready at the location. The
            // Request goes through the static event, so the provider that owns that location logs
            // it.
            if (!ChartboostSDK.Chartboost.hasInterstitial(location))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(location);

                // Log cache request
                interstitialEvent(location, AdsAnalytics.InterstitialEvent.Request, null);
            }
        }

        void InterstitialAction(bool success)
        {
            if (lastInterstitialAction != null)
            {
                lastInterstitialAction(success);
                lastInterstitialAction = null;
            }
        }
    }
}

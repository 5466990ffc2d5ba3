// Stand-in for the Chartboost SDK (an ad network): caches ads by location and plays a cached ad's events when shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        /// <summary>
        /// The reward a completed rewarded video grants.
        /// </summary>
        private const int RewardAmount = 1;

        private static readonly HashSet<CBLocation> _interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> _rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> willDisplayVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        // Nobody taps an ad in the stand-in: the click events are never raised.
#pragma warning disable 67
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didClickRewardedVideo;
#pragma warning restore 67

        static Chartboost()
        {
            Engine.Booting += () =>
            {
                _interstitials.Clear();
                _rewardedVideos.Clear();
            };
        }

        private void Awake()
        {
            if (!CBSettings.Instance.HasAndroidApp)
                Debug.LogWarning("Chartboost: the Android app id or signature is not set");
            DontDestroyOnLoad(gameObject);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return _interstitials.Contains(location);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            // The ad is cached at once and didCacheInterstitial is raised before this returns; the
            // SDK caches over the network and reports later.
            _interstitials.Add(location);
            Log("interstitial cached at " + location);
            if (didCacheInterstitial != null)
                didCacheInterstitial(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!_interstitials.Remove(location))
            {
                Log("no interstitial cached at " + location);
                if (didFailToLoadInterstitial != null)
                    didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
                return;
            }

            // Display, close and dismiss fire back to back with nothing shown; in the SDK, close
            // and dismiss come when the user closes the ad.
            Log("interstitial shown at " + location);
            if (didDisplayInterstitial != null)
                didDisplayInterstitial(location);
            if (didCloseInterstitial != null)
                didCloseInterstitial(location);
            if (didDismissInterstitial != null)
                didDismissInterstitial(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return _rewardedVideos.Contains(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            _rewardedVideos.Add(location);
            // No cache event is raised for a rewarded video here, unlike the SDK, whose
            // didCacheRewardedVideo reports it.
            Log("rewarded video cached at " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!_rewardedVideos.Remove(location))
            {
                Log("no rewarded video cached at " + location);
                if (didFailToLoadRewardedVideo != null)
                    didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
                return;
            }

            Log("rewarded video shown at " + location);
            if (willDisplayVideo != null)
                willDisplayVideo(location);
            if (didCompleteRewardedVideo != null)
                didCompleteRewardedVideo(location, RewardAmount);
            if (didCloseRewardedVideo != null)
                didCloseRewardedVideo(location);
        }

        private static void Log(string message)
        {
            if (CBSettings.IsLogging)
                Debug.Log("Chartboost: " + message);
        }
    }
}

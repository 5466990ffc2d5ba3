/*
 * Reuses the Chartboost provider for cross-promotion at the separate "xp_interstitial" and
 * "xp_video" locations, logging under the "xp" analytics id. It registers its own instance through
 * the same static events. Its handlers therefore see all Chartboost SDK events but act only on its
 * own locations. It adds a hook that fires when a cross-promo interstitial is cached.
 */
using System;
using ChartboostSDK;

namespace BRIBEVEL.Modules.AdsModule
{
    public class ChartboostCrossPromo : Chartboost, IProvider, IInterstitial, IVideo,
        ICrosspromo, IVideoCrosspromo, IInterstitialCrosspromo
    {
        protected override CBLocation _interstitialLocation { get { return CBLocation.locationFromName("xp_interstitial"); } }
        protected override CBLocation _videoLocation { get { return CBLocation.locationFromName("xp_video"); } }
        protected override string _analyticsId { get { return "xp"; } }

        /// <summary>
        /// The new static method hides the base one, and each method carries the attribute, so both
        /// providers are registered before scene load.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        public new static void Register()
        {
            var provider = new ChartboostCrossPromo();
            interstitialEvent += provider.AdEventHandler;
            videoEvent += provider.AdEventHandler;

            Ads.RegisterProvider(provider);
        }

        protected override void AdEventHandler(CBLocation location, AdsAnalytics.InterstitialEvent adEvent, string placement)
        {
            base.AdEventHandler(location, adEvent, placement);

            if (location.Equals(_interstitialLocation))
            {
                switch (adEvent)
                {
                case AdsAnalytics.InterstitialEvent.Cache:
                    if (cacheEventHandler != null)
                    {
                        cacheEventHandler();
                    }
                    break;
                }
            }
        }

        Action cacheEventHandler;

        void ICrosspromo.SetCacheEventHandler(Action handler)
        {
            cacheEventHandler = handler;
        }
    }
}

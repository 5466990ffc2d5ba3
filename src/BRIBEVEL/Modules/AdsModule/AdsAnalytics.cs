/*
 * Logs ad events to analytics: the two public overloads turn an interstitial or video event into
 * its enum name and hand it, under the event id "AdInterstitial" or "AdVideo", to a private helper
 * that builds the parameters and calls Analytics.LogEvent.
 */
using System.Collections.Generic;

namespace BRIBEVEL.Modules.AdsModule
{
    public static class AdsAnalytics
    {
        public enum InterstitialEvent
        {
            Request,
            Cache,
            Fail,
            View,
            Click,
            Close,
            NotView
        }

        public enum VideoEvent
        {
            Request,
            Cache,
            Fail,
            Start,
            View,
            Click,
            Close,
            NotView
        }

        public static void LogAdEvent(InterstitialEvent adEvent, string providerId, string placement)
        {
            // ToString gives the member's name, such as "Close", as the event value.
            LogAdEvent("AdInterstitial", adEvent.ToString(), providerId, placement);
        }

        public static void LogAdEvent(VideoEvent adEvent, string providerId, string placement)
        {
            LogAdEvent("AdVideo", adEvent.ToString(), providerId, placement);
        }

        /// <summary>
        /// The placement is sent only when there is one.
        /// </summary>
        private static void LogAdEvent(string eventId, string adEvent, string providerId, string placement)
        {
            // The keys "event" and "provider" are always present; for example, a video View with
            // placement "home" is logged as AdVideo with event=View and placement=home.
            var parameters = new Dictionary<string, object>
            {
                { "event", adEvent },
                { "provider", providerId }
            };
            // An empty placement string is still sent; only null leaves the key out.
            if (placement != null)
                parameters["placement"] = placement;

            Analytics.LogEvent(eventId, parameters);
        }
    }
}

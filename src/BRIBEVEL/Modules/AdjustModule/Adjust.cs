/*
 * Starts the Adjust SDK on app load in the production environment, with logging suppressed and the
 * platform token from AdjustData, and forwards event ids to Adjust.
 */
using com.adjust.sdk;
using UnityAdjust = com.adjust.sdk.Adjust;
using UnityEngine;

namespace BRIBEVEL.Modules.AdjustModule
{
    public static class Adjust
    {
        /// <summary>
        /// With no load type given, this runs after the first scene loads.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void RuntimeInitializeOnLoadMethod()
        {
            Initialize();
        }

        private static void Initialize()
        {
            var config = new AdjustConfig(AdjustData.Token, AdjustEnvironment.Production);
            config.setLogLevel(AdjustLogLevel.Suppress);
            UnityAdjust.start(config);

            return;
        }

        public static void LogEvent(string eventId)
        {
            var unityAdjustEvent = new AdjustEvent(eventId);

            UnityAdjust.trackEvent(unityAdjustEvent);
        }
    }
}

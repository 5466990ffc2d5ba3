// Stand-in for the Adjust SDK (attribution tracking): events are tracked (logged) once the SDK is started.
using UnityEngine;

namespace com.adjust.sdk
{
    public static class Adjust
    {
        private static AdjustConfig _config;

        static Adjust()
        {
            Engine.Booting += () => _config = null;
        }

        public static void start(AdjustConfig adjustConfig)
        {
            if (adjustConfig == null || string.IsNullOrEmpty(adjustConfig.appToken))
            {
                Debug.LogError("Adjust: missing app token, not started");
                return;
            }

            _config = adjustConfig;
            if (_config.logLevel != AdjustLogLevel.Suppress)
                Debug.Log("Adjust: started with app token " + _config.appToken + " (" + _config.environment + ")");
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (_config == null)
            {
                Debug.LogWarning("Adjust: not started, event " + adjustEvent.eventToken + " not tracked");
                return;
            }

            // This stub only writes a log line, whereas the real Adjust SDK sends the event to
            // Adjust's servers.
            Debug.Log("Adjust: tracked event " + adjustEvent.eventToken + " (app token " + _config.appToken + ")");
        }
    }
}

/*
 * Loads Chartboost credentials once and pushes them into CBSettings on every Initialize call.
 * LoadProviderConfig may first replace the Android AppId and Signature. Because config refers to
 * the same object as AndroidConfig, UpdateAndroidConfig then applies the replaced values. iOS and
 * Amazon values go to CBSettings unchanged, and SDK logging is turned off.
 */
using UnityEngine;
using ChartboostSDK;

namespace BRIBEVEL.Modules.AdsModule
{
    public class ChartboostData : ProviderData
    {
        [System.Serializable]
        public class ChartboostConfig
        {
            public string AppId;
            public string Signature;
        }

        public ChartboostConfig iOSConfig;
        public ChartboostConfig AndroidConfig;
        public ChartboostConfig AmazonConfig;

        static ChartboostData m_data;
        /// <summary>
        /// The Chartboost provider calls this in its one-time setup, before it finds or creates the
        /// SDK component.
        /// </summary>
        public static void Initialize()
        {
            if (m_data == null)
            {
                m_data = ModuleData.Load<ChartboostData>();
            }

            m_data.UpdateConfig();
        }

        void UpdateConfig()
        {
            var config = m_data.AndroidConfig;
            LoadProviderConfig("chartboost", "appId", ref config.AppId);
            LoadProviderConfig("chartboost", "signature", ref config.Signature);

            UpdateiOSConfig(iOSConfig);
            UpdateAndroidConfig(AndroidConfig);
            UpdateAmazonConfig(AmazonConfig);

            CBSettings.enableLogging(false);
        }

        void UpdateiOSConfig(ChartboostConfig config)
        {
            CBSettings.Instance.SetIOSAppId(config.AppId);
            CBSettings.Instance.SetIOSAppSecret(config.Signature);
        }

        void UpdateAndroidConfig(ChartboostConfig config)
        {
            CBSettings.Instance.SetAndroidAppId(config.AppId);
            CBSettings.Instance.SetAndroidAppSecret(config.Signature);
        }

        void UpdateAmazonConfig(ChartboostConfig config)
        {
            CBSettings.Instance.SetAmazonAppId(config.AppId);
            CBSettings.Instance.SetAmazonAppSecret(config.Signature);
        }
    }
}

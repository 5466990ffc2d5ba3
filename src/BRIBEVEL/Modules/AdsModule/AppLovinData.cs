/*
 * Lazily loads the AppLovin module data once and returns the Android config. On every read, the
 * "applovin"/"key" provider config may overwrite its AppKey in place.
 */
using UnityEngine;

namespace BRIBEVEL.Modules.AdsModule
{
	public class AppLovinData : ProviderData
	{
		[System.Serializable]
		public class AppLovinConfig
		{
			public string AppKey;
		}

		public AppLovinConfig iOSConfig;
		public AppLovinConfig AndroidConfig;

		static AppLovinData m_data;
		public static AppLovinConfig Config
		{
			get
			{
				if (m_data == null)
				{
					m_data = ModuleData.Load<AppLovinData>();
				}
				var config = m_data.AndroidConfig;
				LoadProviderConfig("applovin", "key", ref config.AppKey);
				return config;
			}
		}
	}
}

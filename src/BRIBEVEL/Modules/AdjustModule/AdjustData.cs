using UnityEngine;

namespace BRIBEVEL.Modules.AdjustModule
{
    public class AdjustData : ModuleData
    {
        [SerializeField]
        private string iOSToken = null;
        [SerializeField]
        private string AndroidToken = null;
        
        private static AdjustData Data
        {
            get
            {
                if (m_data == null)
                {
                    m_data = ModuleData.Load<AdjustData>();
                }

                return m_data;
            }
        }
        static AdjustData m_data;

        public static string Token
        {
            get
            {
#if UNITY_IOS
                return Data.iOSToken;
#elif UNITY_ANDROID
                return Data.AndroidToken;
#else
                return Data.AndroidToken;
#endif
            }
        }
    }
}

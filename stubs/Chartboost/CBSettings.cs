// Stand-in for the Chartboost SDK (an ad network): its settings asset (app ids and signatures per platform, logging).
namespace ChartboostSDK
{
    public class CBSettings
    {
        private static CBSettings _instance;
        private static bool _logging;

        // The stand-in plays the Android player: the iOS and Amazon settings are kept, not used.
#pragma warning disable 414
        private string _iosAppId;
        private string _iosAppSecret;
        private string _amazonAppId;
        private string _amazonAppSecret;
#pragma warning restore 414
        private string _androidAppId;
        private string _androidAppSecret;

        public static CBSettings Instance
        {
            get
            {
                // The settings are a new, empty object here; Chartboost's CBSettings is an asset
                // loaded from the project's Resources folder.
                if (_instance == null)
                    _instance = new CBSettings();
                return _instance;
            }
        }

        internal static bool IsLogging
        {
            get { return _logging; }
        }

        internal bool HasAndroidApp
        {
            get { return !string.IsNullOrEmpty(_androidAppId) && !string.IsNullOrEmpty(_androidAppSecret); }
        }

        public static void enableLogging(bool logging)
        {
            _logging = logging;
        }

        public void SetIOSAppId(string id)
        {
            _iosAppId = id;
        }

        public void SetIOSAppSecret(string secret)
        {
            _iosAppSecret = secret;
        }

        public void SetAndroidAppId(string id)
        {
            _androidAppId = id;
        }

        public void SetAndroidAppSecret(string secret)
        {
            _androidAppSecret = secret;
        }

        public void SetAmazonAppId(string id)
        {
            _amazonAppId = id;
        }

        public void SetAmazonAppSecret(string secret)
        {
            _amazonAppSecret = secret;
        }
    }
}

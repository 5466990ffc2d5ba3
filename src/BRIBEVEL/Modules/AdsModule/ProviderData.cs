namespace BRIBEVEL.Modules.AdsModule
{
    public class ProviderData : ModuleData
    {
        /// <summary>
        /// A non-empty remote config string under "provider.key" overrides value.
        /// </summary>
        protected static void LoadProviderConfig(string provider, string key, ref string value)
        {
            var remote = RemoteConfig.Get<string>(provider + "." + key);
            if (!string.IsNullOrEmpty(remote))
                value = remote;
        }
    }
}

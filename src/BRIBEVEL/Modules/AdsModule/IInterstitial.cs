using System;

namespace BRIBEVEL.Modules.AdsModule
{
    public interface IInterstitial
    {
        /// <summary>
        /// completed is told whether the ad was shown.
        /// </summary>
        void Show(string placement, Action<bool> completed);

        bool IsReady();

        void Cache();
    }
}

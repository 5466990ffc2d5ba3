using System;

namespace BRIBEVEL.Modules.AdsModule
{
    public interface IVideo
    {
        /// <summary>
        /// completed is told whether the video was watched.
        /// </summary>
        void Show(string placement, Action<bool> completed);

        bool IsReady();
    }
}

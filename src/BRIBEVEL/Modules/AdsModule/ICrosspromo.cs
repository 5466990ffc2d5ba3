using System;

namespace BRIBEVEL.Modules.AdsModule
{
    public interface ICrosspromo
    {
        /// <summary>
        /// The handler runs when a cross-promotion ad is cached.
        /// </summary>
        void SetCacheEventHandler(Action handler);
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace BRIBEVEL.Modules.AdsModule
{
    public static class Ads
    {
        private static readonly List<IProvider> _providers = new List<IProvider>();

        /// <summary>
        /// The registered providers, for the game to pick from.
        /// </summary>
        public static IEnumerable<IProvider> Providers
        {
            get { return _providers; }
        }

        /// <summary>
        /// Providers register before the first scene loads and are initialized after it.
        /// </summary>
        public static void RegisterProvider(IProvider provider)
        {
            _providers.Add(provider);
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void Initialize()
        {
            foreach (var provider in _providers)
                provider.Initialize();
        }
    }
}

// Stand-in for Unity's ARKit plug-in (UnityARUtility): tells the scripts when the AR session has started.
using System;

namespace UnityEngine.XR.iOS
{
    public static class UnityARUtility
    {
        public static event Action Initialized;

        static UnityARUtility()
        {
            Engine.Booting += () => Initialized = null;
        }

        /// <summary>
        /// Host call: the device's AR session has started (the camera tracks the world). Raises Initialized.
        /// </summary>
        public static void StartSession()
        {
            Debug.Log("ARKit: session started");
            if (Initialized != null)
                Initialized();
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Application): the stand-in plays the Android player,
// not the editor; the device's answers come from Engine.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        public static string persistentDataPath
        {
            get
            {
                var path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Engine.Write("[Application] OpenURL " + url);
        }

        /// <summary>The user answers at once with the device's setting (Engine.CameraPermission).</summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            return new AsyncOperation { isDone = true };
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return mode == UserAuthorization.WebCam && Engine.CameraPermission;
        }
    }
}

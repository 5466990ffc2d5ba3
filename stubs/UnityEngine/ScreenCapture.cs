// Stand-in for the Unity engine (UnityEngine.ScreenCapture): the renderer is not rebuilt, so the
// screenshot is a blank placeholder image (a 1x1 PNG) in persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==";

        public static void CaptureScreenshot(string filename)
        {
            var path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            Engine.Write("[ScreenCapture] " + path);
        }
    }
}

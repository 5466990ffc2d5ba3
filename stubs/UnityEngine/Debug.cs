// Stand-in for the Unity engine (UnityEngine.Debug): one console line a message.
namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Engine.Write("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            Engine.Write("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Engine.Write("[Error] " + message);
        }

        /// <summary>The renderer is not rebuilt: nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}

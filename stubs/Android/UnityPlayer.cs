// Stand-in for Unity's Android player class (com.unity3d.player.UnityPlayer), reached through the JNI stand-in:
// it holds the one activity the game runs in.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// The player's activity; Java calls are handed it and only pass it along.
        /// </summary>
        public static readonly object currentActivity = new object();
    }
}

/*
 * Reads and writes Unity's global Time.timeScale, so a change slows or speeds all scaled time.
 */
using UnityEngine;

namespace Framework
{
    public static class GameTime
    {
        public static float TimeScale
        {
            get { return Time.timeScale; }
            set { Time.timeScale = value; }
        }
    }
}

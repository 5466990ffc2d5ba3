using UnityEngine;

namespace GameScreen
{
    /// <summary>
    /// Marks a screen that ARScreenManager shows and hides.
    /// </summary>
    public class Screen : MonoBehaviour
    {
    }
}

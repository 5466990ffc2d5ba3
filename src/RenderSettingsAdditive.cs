using System;
using UnityEngine;

public class RenderSettingsAdditive : MonoBehaviour
{
    /// <summary>
    /// Raised when a light setting is loaded, so objects that found none yet can apply it.
    /// </summary>
    public static event Action OnLoadLight;

    private void OnEnable()
    {
        OnLoadLight?.Invoke();
    }
}

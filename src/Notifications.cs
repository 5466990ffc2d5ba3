using UnityEngine;

public class Notifications : MonoBehaviour
{
    /// <summary>
    /// Opens this app's page in the device settings.
    /// </summary>
    public void OpenSettings()
    {
        Application.OpenURL("app-settings:");
    }
}

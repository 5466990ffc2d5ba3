using BRIBEVEL;
using UnityEngine;
using UnityEngine.SceneManagement;

public class App : Manager<App>
{
    [SerializeField] private bool _usePowerups;

    public static CameraAuthorization CameraAuthorization
    {
        get { return Instance.GetComponent<CameraAuthorization>(); }
    }

    public static Notifications Notifications
    {
        get { return Instance.GetComponent<Notifications>(); }
    }

    /// <summary>
    /// False when there is no App.
    /// </summary>
    public static bool UsePowerups
    {
        get { return Instance != null && Instance._usePowerups; }
    }

    public static void GotoMenus()
    {
        SceneManager.LoadScene("Menus");
    }
}

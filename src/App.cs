using BRIBEVEL;
using UnityEngine;
using UnityEngine.SceneManagement;

public class App : Manager<App>
{
    [SerializeField] private bool _usePowerups;

    private readonly ARInteractor _arInteractor = new ARInteractor();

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

    protected override void Awake()
    {
        base.Awake();
        SceneManager.sceneLoaded += HandOnInteractor;
    }

    protected override void OnDestroy()
    {
        SceneManager.sceneLoaded -= HandOnInteractor;
        base.OnDestroy();
    }

    /// <summary>
    /// Every AR object enabler of the loaded scene gets the game's one interactor before its Start.
    /// </summary>
    private void HandOnInteractor(Scene scene, LoadSceneMode mode)
    {
        foreach (var enabler in FindObjectsOfType<ARObjectEnabler>())
        {
            enabler.ArInteractor = _arInteractor;
        }
    }

    public static void GotoMenus()
    {
        SceneManager.LoadScene("Menus");
    }
}

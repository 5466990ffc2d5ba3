using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;

public class ARGearController : MonoBehaviour
{
    [SerializeField] private GameObject _tutorial;
    [SerializeField] private GameObject _camera;

    private void OnEnable()
    {
        // Shows the tutorial whenever any scene finishes loading while this component is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void Start ()
    {
        // Stops the music as soon as the gear view starts.
        Framework.Music.Stop(0);
        ARGameUI.OnTakePicture += TakePicture;
        UnityARUtility.Initialized += OnInitialized;
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        _tutorial.SetActive(true);
    }

    private void OnInitialized()
    {
    }

    public void TakePicture()
    {
    }
}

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

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    private void OnDestroy()
    {
        // The handlers Start added go with the controller, so after another visit to the gear
        // view a press takes one picture, not one per visit.
        ARGameUI.OnTakePicture -= TakePicture;
        UnityARUtility.Initialized -= OnInitialized;
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        _tutorial.SetActive(true);
    }

    private void OnInitialized()
    {
        // ARButton kept the character across the scene load at zero scale; it is shown in front
        // of the camera once the AR session starts.
        var character = GameObject.Find("CustomCharacter");
        if (character == null)
            return;

        character.transform.position = _camera.transform.position + _camera.transform.rotation * new Vector3(0f, 0f, 2f);
        character.transform.localScale = Vector3.one;
    }

    public void TakePicture()
    {
        ScreenCapture.CaptureScreenshot("ARGear_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
    }
}

/*
 * Starts either the AR mission or the AR gear view from a menu button once camera permission is
 * granted. Each GoTo method records the wanted mode and then asks for permission. The
 * authorization callback acts on that mode, and a rejection shows a popup whose confirm opens the
 * app settings. For the gear view, a copy of the character prefab survives the scene load, hidden
 * at zero scale, under a fixed name that ARGearController and ARGoBackFromGear look up.
 */
using Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;

public class ARButton : MonoBehaviour
{
    [SerializeField] private GameObject _gearCharacter;
    [SerializeField] private ButtonDialogPopup _buttonPopup;

    private enum ARMode
    {
        None,
        Gear,
        Mission
    }

    private GameObject _character;
    /// <summary>
    /// Starts as None; if permission is granted before either GoTo method runs, the switch matches
    /// no case and nothing happens.
    /// </summary>
    private ARMode _mode;

    private void Awake()
    {
        App.CameraAuthorization.Authorized += CameraAuthorizationOnAuthorized;
        App.CameraAuthorization.Rejected += CameraAuthorizationOnRejected;
    }

    private void ButtonPopupOnConfirm()
    {
        App.Notifications.OpenSettings();

        if (_buttonPopup)
        {
            // The handler is removed after one use, so a later rejection adds it again.
            _buttonPopup.Confirm -= ButtonPopupOnConfirm;
        }
    }

    void OnDestroy()
    {
        // OnDestroy can run after App is no longer valid or its authorization object is gone; both
        // checks skip the unsubscription then.
        if (!App.IsValid)
        {
            return;
        }

        if (!App.CameraAuthorization)
        {
            return;
        }

        App.CameraAuthorization.Authorized -= CameraAuthorizationOnAuthorized;
        App.CameraAuthorization.Rejected -= CameraAuthorizationOnRejected;
    }

    private void CameraAuthorizationOnRejected()
    {
        // A handler left when the popup was declined is removed first, so one confirm opens the
        // settings once.
        _buttonPopup.Confirm -= ButtonPopupOnConfirm;
        _buttonPopup.Confirm += ButtonPopupOnConfirm;
        _buttonPopup.SetInfo("Missing camera permission|GO TO SETTINGS|NO|Camera access is required to use Augmented Reality. Please enable camera permissions on app settings.");
        _buttonPopup.Show();
    }

    private void CameraAuthorizationOnAuthorized()
    {
        switch (_mode)
        { 
            case ARMode.Mission:
                SceneManager.LoadScene("UnityARKitMissionScene");
                break;
            case ARMode.Gear:
                _character = Instantiate(_gearCharacter);
                _character.name = "CustomCharacter";
                _character.transform.position = Vector3.one;
                // Zero scale keeps the character invisible until ARGearController moves it in
                // front of the camera and scales it to one.
                _character.transform.localScale = Vector3.zero;
                DontDestroyOnLoad(_character);

                SceneManager.LoadScene("UnityARKitGearScene");
                break;
        }
    }

    public void GoToARMission()
    {
        _mode = ARMode.Mission;
        App.CameraAuthorization.CheckPermission();
    }

    public void GoToARGear()
    {
        _mode = ARMode.Gear;
        App.CameraAuthorization.CheckPermission();
    }
}

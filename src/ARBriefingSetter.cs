/*
 * Drives the mission's opening and pause screens. Once the AR session reports it is initialized,
 * it fills the briefing with the mission title and text and shows it, and starting the mission
 * switches to the HUD. PresentPauseScreen shows a pause screen with the same text and wires its
 * three buttons. Resume and menu detach those handlers through the stored pause reference before
 * leaving, and retry reloads the mission scene.
 */
using GameScreen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;

public class ARBriefingSetter : MonoBehaviour
{
    [SerializeField] private Briefing _briefing;
    [SerializeField] private GameObject _hud;
    [SerializeField] private ARScreenManager _screenManager;
    private const string Title = "TAKE THE CHOPPERS DOWN";
    private const string Description = "A hacker has taken control of parked helicopters and is using them to gather intel about the city and sell it to the highest bidder. Shut the choppers down now!";
    /// <summary>
    /// Pause screen last passed to PresentPauseScreen; UnlinkPause reads it, so resume and menu
    /// need that call to have happened first.
    /// </summary>
    private Paused _pause;

    private void Awake()
    {
        // Added here and removed in OnDestroy, so the briefing waits for AR setup instead of
        // showing at scene start.
        UnityARUtility.Initialized += OnInitialized;
    }

    private void OnInitialized()
    {
        _briefing.SetInfo("[000000]BAD[-] HACKER", Title, Description);
        _screenManager.ShowScreen(_briefing.GetComponent<GameScreen.Screen>());
        _briefing.StartMission += BriefingOnStartMission;
    }

    public void PresentPauseScreen(Paused pause)
    {
        _pause = pause;
        pause.SetInfo(Title, Description);
        _screenManager.ShowScreen(pause.GetComponent<GameScreen.Screen>());
        pause.Resume += PauseOnResume;
        pause.Menu += PauseOnMenu;
        pause.Retry += PauseOnRetry;
    }

    private void PauseOnRetry()
    {
        SceneManager.LoadScene("UnityARKitMissionScene");
    }

    private void UnlinkPause(Paused pause)
    {
        pause.Resume -= PauseOnResume;
        pause.Menu -= PauseOnMenu;
        pause.Retry -= PauseOnRetry;
    }

    private void PauseOnMenu()
    {
        UnlinkPause(_pause);  
        App.GotoMenus();
    }

    private void PauseOnResume()
    {
        UnlinkPause(_pause);
        _screenManager.ShowScreen(_hud.GetComponent<GameScreen.Screen>());
    }

    private void BriefingOnStartMission()
    {
        _screenManager.ShowScreen(_hud.GetComponent<GameScreen.Screen>());
    }

    private void OnDestroy()
    {
        UnityARUtility.Initialized -= OnInitialized;
    }
}

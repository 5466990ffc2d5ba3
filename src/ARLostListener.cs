/*
 * Shows the lost screen with a time's-up message when the mission timer runs out, and handles its
 * buttons. Retry reloads the mission scene and menu returns to the menus. All three handlers are
 * added in Awake and removed in OnDestroy.
 */
using GameScreen;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ARLostListener : MonoBehaviour
{
    [SerializeField] private ARTimeLeft _timeLeft;
    [SerializeField] private LostMission _lost;
    [SerializeField] private ARScreenManager _screenManager;

    private void Awake()
    {
        _timeLeft.TimeOver += TimeLeftOnTimeOver;
        _lost.Menu += LostOnMenu;
        _lost.Retry += LostOnRetry;
    }

    private void LostOnRetry()
    {
        SceneManager.LoadScene("UnityARKitMissionScene");
    }

    private void LostOnMenu()
    {
        App.GotoMenus();
    }

    private void TimeLeftOnTimeOver()
    {
        _lost.SetInfo("TIME'S UP", "The hacker got the intel he needed. You gotta be faster!");
        _screenManager.ShowScreen(_lost.GetComponent<GameScreen.Screen>());
    }

    private void OnDestroy()
    {
        _timeLeft.TimeOver -= TimeLeftOnTimeOver;
        _lost.Menu -= LostOnMenu;
        _lost.Retry -= LostOnRetry;
    }
}

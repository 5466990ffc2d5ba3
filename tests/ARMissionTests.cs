/*
 * Plays the AR mission's countdown, pause, loss, retry and exit paths. BuildMission builds four
 * screens under an ARScreenManager, each with its labels and buttons, and wires ARBriefingSetter
 * and ARLostListener to them through private fields. StartMission is the shared entry: starting
 * the AR session shows the briefing, and its start button swaps it for the timer HUD. Frames run
 * with a one-second step, so each frame takes one second off the 30-second timer.
 */
using GameScreen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;
using Xunit;

public class ARMissionTests
{
    private const string Mission = "UnityARKitMissionScene";
    private static ARBriefingSetter _setter;
    private static Briefing _briefing;
    private static Paused _paused;
    private static LostMission _lost;
    private static ARTimeLeft _hud;

    /// <summary>The scene "UnityARKitMissionScene": the screens under their manager, and the mission's scripts.</summary>
    private static void BuildMission()
    {
        var screens = Host.Make<ARScreenManager>();
        _briefing = Screen<Briefing>(screens, "_targetLabel", "_titleLabel", "_descriptionLabel");
        Host.Child<UIButton>(_briefing, "_startButton");
        _paused = Screen<Paused>(screens, "_titleLabel", "_descriptionLabel");
        Host.Child<UIButton>(_paused, "_resumeButton");
        Host.Child<UIButton>(_paused, "_menuButton");
        Host.Child<UIButton>(_paused, "_retryButton");
        _lost = Screen<LostMission>(screens, "_titleLabel", "_descriptionLabel");
        Host.Child<UIButton>(_lost, "_menuButton");
        Host.Child<UIButton>(_lost, "_retryButton");
        _hud = Screen<ARTimeLeft>(screens, "_label");

        _setter = Host.Make<ARBriefingSetter>();
        Engine.Set(_setter, "_briefing", _briefing);
        Engine.Set(_setter, "_hud", _hud.gameObject);
        Engine.Set(_setter, "_screenManager", screens);
        var listener = _setter.gameObject.AddComponent<ARLostListener>();
        Engine.Set(listener, "_timeLeft", _hud);
        Engine.Set(listener, "_lost", _lost);
        Engine.Set(listener, "_screenManager", screens);
        screens.gameObject.SetActive(true);
        _setter.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each screen is a child of the manager, named after its type, carrying a GameScreen.Screen
    /// and UILabels in the given order, so Text's index follows that order.
    /// </summary>
    private static T Screen<T>(Component screens, params string[] labels) where T : Component
    {
        var screen = Host.Make<T>(typeof(T).Name, screens);
        screen.gameObject.AddComponent<GameScreen.Screen>();
        foreach (var label in labels)
        {
            Host.Child<UILabel>(screen, label);
        }
        return screen;
    }

    private static string Text(Component screen, int label = 0)
    {
        // Inactive children are included because screens start hidden.
        return screen.GetComponentsInChildren<UILabel>(true)[label].text;
    }

    private static void Press(Component screen, string button)
    {
        // Array.Find returns null when no button has that name.
        Host.Click(System.Array.Find(screen.GetComponentsInChildren<UIButton>(true), b => b.name == button));
    }

    private static void StartMission()
    {
        Assert.False(_briefing.gameObject.activeSelf);
        UnityARUtility.StartSession();
        Assert.True(_briefing.gameObject.activeSelf);
        // Index 1 is the briefing's _titleLabel.
        Assert.Equal("TAKE THE CHOPPERS DOWN", Text(_briefing, 1));
        Press(_briefing, "_startButton");
        Host.Frames(1);
        Assert.True(_hud.gameObject.activeSelf);
        Assert.False(_briefing.gameObject.activeSelf);
    }

    private static void Boot()
    {
        Engine.Scenes[Mission] = BuildMission;
        Host.Boot(Mission);
    }

    [Fact]
    public void MissionRunsFromBriefingToTheLostScreen()
    {
        Boot();
        StartMission();
        Assert.Equal("0:30", Text(_hud));
        // Ten one-second frames take 0:30 to 0:20, nineteen more reach 0:01, and the next one ends
        // the mission.
        Host.Frames(10, 1f);
        Assert.Equal("0:20", Text(_hud));
        Host.Frames(19, 1f);
        Assert.Equal("0:01", Text(_hud));
        Assert.False(_lost.gameObject.activeSelf);
        Host.Frames(1, 1f);
        Assert.True(_lost.gameObject.activeSelf);
        Assert.False(_hud.gameObject.activeSelf);
        Assert.Equal("TIME'S UP", Text(_lost));

        Press(_lost, "_retryButton");
        Host.Frames(1);
        // Retry must restore the time scale to 1.
        Assert.Equal(1f, Time.timeScale);
        StartMission();
        Host.Frames(30, 1f);
        Press(_lost, "_menuButton");
        Host.Frames(1);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("[Error]"));
    }

    [Fact]
    public void PauseStopsTheCountdownAndResumesOrLeaves()
    {
        Boot();
        StartMission();
        Host.Frames(5, 1f);
        // Pausing at 0:25 after five seconds sets the time scale to 0, so the next ten frames take
        // nothing off the timer.
        _setter.PresentPauseScreen(_paused);
        Assert.True(_paused.gameObject.activeSelf);
        Assert.False(_hud.gameObject.activeSelf);
        Assert.Equal("TAKE THE CHOPPERS DOWN", Text(_paused));
        Assert.Equal(0f, Time.timeScale);
        Host.Frames(10, 1f);
        Press(_paused, "_resumeButton");
        Host.Frames(1, 1f);
        // One second after resuming, the timer reads 0:24.
        Assert.Equal("0:24", Text(_hud));

        // Retry reloads the mission; the new mission's pause leaves for the menus.
        _setter.PresentPauseScreen(_paused);
        Press(_paused, "_retryButton");
        Host.Frames(1);
        Assert.Equal(Mission, SceneManager.GetActiveScene().name);
        StartMission();
        _setter.PresentPauseScreen(_paused);
        Press(_paused, "_menuButton");
        Host.Frames(1);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }
}

// The start: the host's part of the Unity player for the game's scripts, and no more. It boots the
// engine stand-in with the game's assembly, builds the scenes "Menus" and "UnityARKitMissionScene"
// (the scene files are not written), and plays the AR mission as a player would.
using System;
using System.Linq;
using GameScreen;
using Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;
using Object = UnityEngine.Object;

internal static class Program
{
    /// <summary>
    /// BuildMenus, BuildMission and Child set these as the scenes are built, and Click taps each
    /// one once its scene exists.
    /// </summary>
    private static UIButton _missionButton;
    private static UIButton _briefingStart;
    private static UIButton _lostMenu;

    private static int Main()
    {
        // The builder registered under a name builds that scene, so the names must match the ones
        // the scripts load, such as "Menus" in App.GotoMenus.
        Engine.Scenes["Menus"] = BuildMenus;
        Engine.Scenes["UnityARKitMissionScene"] = BuildMission;
        Engine.CameraPermission = true;

        Engine.Boot(typeof(App).Assembly, "Menus");
        Engine.Frame(0.1f);
        Print("Started");

        Click(_missionButton);
        // Two frames follow the press so that work it starts over later frames can end before the
        // state is printed.
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Print("Camera granted, AR mission pressed");

        // Raises UnityARUtility.Initialized for whatever in the mission scene has subscribed to
        // it.
        UnityARUtility.StartSession();
        Print("AR session started");

        Click(_briefingStart);
        Engine.Frame(0.1f);
        Print("Briefing started");

        var seconds = 0;
        // Steps one second per frame until the lost screen's menu button is active in the
        // hierarchy, which needs its LostMission screen shown; the 120-second cap ends the loop
        // even if the mission is never lost.
        while (!_lostMenu.gameObject.activeInHierarchy && seconds < 120)
        {
            Engine.Frame(1f);
            // Prints on every tenth second: 10, 20, and so on up to 120.
            if (++seconds % 10 == 0)
            {
                Print(seconds + " s later");
            }
        }
        Print("Time is up");

        Click(_lostMenu);
        Engine.Frame(0.1f);
        Print("Menu pressed");

        Engine.Quit();
        // The exit code is 0 only when tapping the lost screen's menu button brought the game back
        // to the Menus scene, and 1 otherwise.
        return SceneManager.GetActiveScene().name == "Menus" ? 0 : 1;
    }

    private static void Print(string step)
    {
        // FindObjectOfType reports only an active object, so this names the game screen now shown,
        // or the camera popup when no game screen is shown.
        var shown = Object.FindObjectOfType<GameScreen.Screen>() ?? (Component)Object.FindObjectOfType<ButtonDialogPopup>();
        // Only labels active in the hierarchy are listed, each text in quotes; when nothing is
        // shown, the line ends after "none".
        var labels = shown ? shown.GetComponentsInChildren<UILabel>(false).Select(l => "\"" + l.text + "\"") : Enumerable.Empty<string>();
        Console.WriteLine("== " + step + " | scene: " + SceneManager.GetActiveScene().name
            + " | screen: " + (shown ? shown.name : "none") + " " + string.Join(" ", labels));
    }

    /// <summary>NGUI's click message, as a tap on the button sends it.</summary>
    private static void Click(UIButton button)
    {
        button.gameObject.SendMessage("OnClick", null);
    }

    private static void BuildMenus()
    {
        // Runs each time Menus is built, including the return at the end of Main; an App is made
        // only when none is found.
        if (!Object.FindObjectOfType<App>())
        {
            var app = Make<App>("App");
            // App.CameraAuthorization and App.Notifications look these up on the App's own object,
            // so they must sit beside it.
            app.gameObject.AddComponent<CameraAuthorization>();
            app.gameObject.AddComponent<Notifications>();
            app.gameObject.SetActive(true);
        }

        var arButton = Make<ARButton>("ARButton");
        // Stays inactive, as Make leaves it, until ButtonDialogPopup.Show activates it.
        var popup = Make<ButtonDialogPopup>("CameraPopup", arButton);
        // These names must match ButtonDialogPopup's serialized fields, and its Awake reads both
        // buttons, so they are set before it is activated.
        Labels(popup, "_titleLabel", "_confirmLabel", "_cancelLabel", "_messageLabel");
        Child<UIButton>(popup, "_confirmButton");
        Child<UIButton>(popup, "_cancelButton");
        Engine.Set(arButton, "_buttonPopup", popup);
        _missionButton = Make<UIButton>("ARMissionButton", arButton);
        _missionButton.onClick.Add(new EventDelegate(arButton.GoToARMission));
        _missionButton.gameObject.SetActive(true);
        arButton.gameObject.SetActive(true);
    }

    private static void BuildMission()
    {
        var screens = Make<ARScreenManager>("Screens");
        // Each screen stays inactive under the manager; showing one is left to ARScreenManager.
        var briefing = Screen<Briefing>("Briefing", screens);
        Labels(briefing, "_targetLabel", "_titleLabel", "_descriptionLabel");
        _briefingStart = Child<UIButton>(briefing, "_startButton");
        var paused = Screen<Paused>("Paused", screens);
        Labels(paused, "_titleLabel", "_descriptionLabel");
        Child<UIButton>(paused, "_resumeButton");
        Child<UIButton>(paused, "_menuButton");
        Child<UIButton>(paused, "_retryButton");
        var lost = Screen<LostMission>("LostMission", screens);
        Labels(lost, "_titleLabel", "_descriptionLabel");
        _lostMenu = Child<UIButton>(lost, "_menuButton");
        Child<UIButton>(lost, "_retryButton");
        var hud = Screen<ARTimeLeft>("HUD", screens);
        Child<UILabel>(hud, "_label");
        hud.gameObject.AddComponent<ARGameUI>();

        var briefingSetter = Make<ARBriefingSetter>("ARBriefingSetter");
        Engine.Set(briefingSetter, "_briefing", briefing);
        Engine.Set(briefingSetter, "_hud", hud.gameObject);
        Engine.Set(briefingSetter, "_screenManager", screens);
        var lostListener = briefingSetter.gameObject.AddComponent<ARLostListener>();
        Engine.Set(lostListener, "_timeLeft", hud);
        Engine.Set(lostListener, "_lost", lost);
        Engine.Set(lostListener, "_screenManager", screens);

        // Activated last, after every field above is set, so no component here wakes before its
        // references are in place.
        screens.gameObject.SetActive(true);
        briefingSetter.gameObject.SetActive(true);
    }

    /// <summary>An inactive object holding a new T: its fields are set, then it is activated.</summary>
    private static T Make<T>(string name, Component parent = null) where T : Component
    {
        // Made inactive first: in Unity, a component added to an inactive object gets Awake only
        // on activation, so the fields that Engine.Set fills are in place when Awake reads them,
        // as Briefing.Awake reads _startButton.
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent)
        {
            go.transform.SetParent(parent.transform);
        }
        return go.AddComponent<T>();
    }

    /// <summary>A hidden screen under the screen manager.</summary>
    private static T Screen<T>(string name, Component screens) where T : Component
    {
        var screen = Make<T>(name, screens);
        // Print looks for this marker to report which screen is now shown.
        screen.gameObject.AddComponent<GameScreen.Screen>();
        return screen;
    }

    private static T Child<T>(Component owner, string field) where T : Component
    {
        // The child object is named after the field, so the printed hierarchy shows field names.
        var child = Make<T>(field, owner);
        // The child is active itself, but stays hidden while its owner is inactive.
        child.gameObject.SetActive(true);
        // The name must match a field of the owner's class, such as Briefing's _startButton.
        Engine.Set(owner, field, child);
        return child;
    }

    private static void Labels(Component owner, params string[] fields)
    {
        foreach (var field in fields)
        {
            Child<UILabel>(owner, field);
        }
    }
}

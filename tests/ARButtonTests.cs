/*
 * Tests the menu's AR entry button against the camera permission. BuildMenus is registered as the
 * "Menus" scene builder and wires the button to its popup and a GearCharacter prefab; BootMenus
 * boots into that scene, sets the permission and runs one frame before returning the button. The
 * static fields hold the objects of the last built Menus scene, and ARGearTests reuses them
 * through Button and BootMenus.
 */
using System.Linq;
using Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ARButtonTests
{
    private static ARButton _button;
    private static ButtonDialogPopup _popup;
    private static UIButton _confirm;

    internal static ARButton Button => _button;

    /// <summary>The scene "Menus": the kept App, once, and the AR entry button with its popup.</summary>
    internal static void BuildMenus()
    {
        // The App is made only when none exists, so rebuilding Menus after a return keeps a single
        // App.
        if (!Object.FindObjectOfType<App>())
        {
            var app = Host.Make<App>("App");
            app.gameObject.AddComponent<CameraAuthorization>();
            app.gameObject.AddComponent<Notifications>();
            app.gameObject.SetActive(true);
        }
        _button = Host.Make<ARButton>();
        _popup = Host.Make<ButtonDialogPopup>("Popup", _button);
        // The labels are created in this order, so index 1 in the test reads _confirmLabel.
        foreach (var label in new[] { "_titleLabel", "_confirmLabel", "_cancelLabel", "_messageLabel" })
        {
            Host.Child<UILabel>(_popup, label);
        }
        _confirm = Host.Child<UIButton>(_popup, "_confirmButton");
        Host.Child<UIButton>(_popup, "_cancelButton");
        Engine.Set(_button, "_buttonPopup", _popup);
        var character = new GameObject("GearCharacter");
        Engine.AddPrefab("GearCharacter", character);
        Engine.Set(_button, "_gearCharacter", character);
        _button.gameObject.SetActive(true);
    }

    internal static ARButton BootMenus(bool camera)
    {
        Engine.Scenes["Menus"] = BuildMenus;
        Host.Boot("Menus");
        // The permission is set after the boot but before the first frame runs.
        Engine.CameraPermission = camera;
        Host.Frames(1);
        return _button;
    }

    [Fact]
    public void GrantedCameraLoadsTheGearOrTheMissionScene()
    {
        BootMenus(true).GoToARGear();
        Host.Frames(2);
        Assert.Equal("UnityARKitGearScene", SceneManager.GetActiveScene().name);
        var character = GameObject.Find("CustomCharacter");
        Assert.True(character);
        // The gear scene's character starts at zero scale; ARGearTests shows it reaching full
        // scale once the AR session starts.
        Assert.Equal(Vector3.zero, character.transform.localScale);

        // Going back rebuilds Menus, so _button now refers to the new scene's button.
        App.GotoMenus();
        Host.Frames(1);
        _button.GoToARMission();
        Host.Frames(2);
        Assert.Equal("UnityARKitMissionScene", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("[Error]"));
    }

    [Fact]
    public void RefusedCameraShowsThePopupWhoseConfirmOpensTheSettingsOnce()
    {
        var button = BootMenus(false);
        // Two rounds: each confirm hides the popup and adds exactly one OpenURL line, so the
        // running count equals the loop index, and the scene never leaves Menus.
        for (var confirms = 1; confirms <= 2; confirms++)
        {
            button.GoToARMission();
            Host.Frames(1);
            Assert.True(_popup.gameObject.activeSelf);
            Assert.Equal("GO TO SETTINGS", _popup.GetComponentsInChildren<UILabel>(true)[1].text);
            Host.Click(_confirm);
            Assert.False(_popup.gameObject.activeSelf);
            Assert.Equal(confirms, Engine.Log.Count(line => line == "[Application] OpenURL app-settings:"));
        }
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
    }
}

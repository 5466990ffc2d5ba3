/*
 * Follows one visit to the AR gear view and back. BuildGear, registered as the gear scene's
 * builder, wires a controller to a hidden tutorial, a camera, the picture UI and the back button.
 * The test boots Menus through ARButtonTests with the camera granted, then checks that the music
 * stops, the character is placed, a screenshot file appears, Menus returns, and a second visit
 * takes exactly one picture.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;
using Xunit;

public class ARGearTests
{
    private static GameObject _tutorial;
    private static ARGameUI _ui;

    /// <summary>The scene "UnityARKitGearScene": the gear view's camera, tutorial and buttons.</summary>
    private static void BuildGear()
    {
        var gear = Host.Make<ARGearController>();
        _tutorial = new GameObject("Tutorial");
        _tutorial.SetActive(false);
        var camera = Host.Make<Camera>();
        // At (0, 1, 0) turned 90 degrees about y the camera faces +x, so the character is expected
        // at (2, 1, 0), two units ahead at camera height.
        camera.transform.position = new Vector3(0f, 1f, 0f);
        camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        camera.gameObject.SetActive(true);
        Engine.Set(gear, "_tutorial", _tutorial);
        Engine.Set(gear, "_camera", camera.gameObject);
        _ui = gear.gameObject.AddComponent<ARGameUI>();
        gear.gameObject.AddComponent<ARGoBackFromGear>();
        gear.gameObject.SetActive(true);
    }

    [Fact]
    public void GearViewShowsTheCharacterTakesAPictureAndGoesBack()
    {
        Engine.Scenes["UnityARKitGearScene"] = BuildGear;
        var button = ARButtonTests.BootMenus(true);
        var music = Host.Make<AudioSource>("Music");
        music.clip = new AudioClip();
        // The Music component gets its source through the private field; entering the gear view
        // must stop it.
        Engine.Set(music.gameObject.AddComponent<Framework.Music>(), "_source", music);
        music.gameObject.SetActive(true);
        music.Play();

        button.GoToARGear();
        Host.Frames(2);
        Assert.True(_tutorial.activeSelf);
        Assert.False(music.isPlaying);
        var character = GameObject.Find("CustomCharacter");
        Assert.Equal(Vector3.zero, character.transform.localScale);

        UnityARUtility.StartSession();
        Assert.Equal(Vector3.one, character.transform.localScale);
        var placed = character.transform.position;
        Assert.True(placed == new Vector3(2f, 1f, 0f), placed.ToString());

        _ui.TakePicture();
        // Substring(16) strips the 16-character "[ScreenCapture] " prefix, leaving the file path.
        var shot = Engine.Log.Last(line => line.StartsWith("[ScreenCapture] ")).Substring(16);
        Assert.True(File.Exists(shot));

        _ui.GetComponent<ARGoBackFromGear>().PressedBack();
        Host.Frames(1);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        // A destroyed Unity object converts to false, so the character must be destroyed when the
        // scene changes.
        Assert.False(character);

        // A second visit: one press, one picture.
        ARButtonTests.Button.GoToARGear();
        Host.Frames(2);
        // Counting before and after the press shows the second visit adds exactly one capture per
        // press.
        var shots = Engine.Log.Count(line => line.StartsWith("[ScreenCapture] "));
        _ui.TakePicture();
        Assert.Equal(shots + 1, Engine.Log.Count(line => line.StartsWith("[ScreenCapture] ")));
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("[Error]"));
    }
}

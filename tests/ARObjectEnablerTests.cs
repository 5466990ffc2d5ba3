/*
 * Checks that the App kept across scenes supplies each scene's ARObjectEnabler. Two scene names
 * share one builder; each build adds an enabler with a target and one without, and only the first
 * build creates the App. The test loads both scenes and expects each target to stay inactive and
 * no error, including from the enabler with no object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ARObjectEnablerTests
{
    private static GameObject _target;

    /// <summary>A scene with an enabler of an object and one with none; the kept App comes with the first.</summary>
    private static void BuildScene()
    {
        if (!Object.FindObjectOfType<App>())
        {
            Host.Make<App>("App").gameObject.SetActive(true);
        }
        // Reassigned on each build, so the assertions read the current scene's target.
        _target = new GameObject("Target");
        var enabler = Host.Make<ARObjectEnabler>();
        Engine.Set(enabler, "_gameObject", _target);
        enabler.gameObject.SetActive(true);
        Host.Make<ARObjectEnabler>("NoObject").gameObject.SetActive(true);
    }

    [Fact]
    public void AppHandsItsInteractorToTheEnablersOfEachScene()
    {
        Engine.Scenes["ARObjectsA"] = BuildScene;
        Engine.Scenes["ARObjectsB"] = BuildScene;
        Host.Boot("ARObjectsA");
        Host.Frames(1);
        Assert.False(_target.activeSelf);
        SceneManager.LoadScene("ARObjectsB");
        Host.Frames(1);
        Assert.Equal("ARObjectsB", SceneManager.GetActiveScene().name);
        Assert.False(_target.activeSelf);
        Assert.False(Host.Logged("[Error]"));
    }
}

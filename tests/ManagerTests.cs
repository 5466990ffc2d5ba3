/*
 * Tests the singleton managers: an App placed in the scene, one loaded from a registered prefab,
 * and one created on demand. MakeApp sets App's private powerup flag before activation.
 * ChangeScene loads another scene and runs one frame so the load happens. The tests check survival
 * across scene changes, the error on a duplicate, and behavior after quitting.
 */
using BRIBEVEL;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerTests
{
    public class Loaded : AutoLoadManager<Loaded>
    {
        public int Level;

        /// <summary>
        /// Exposes the base class's Instance so the tests can read it.
        /// </summary>
        public static Loaded Get
        {
            get { return Instance; }
        }
    }

    public class Created : AutoCreateManager<Created>
    {
        public static Created Get
        {
            get { return Instance; }
        }
    }

    private static App MakeApp(bool powerups)
    {
        var app = Host.Make<App>("App");
        // The field is set while the object is inactive, so App sees it when it registers as the
        // manager.
        Engine.Set(app, "_usePowerups", powerups);
        app.gameObject.SetActive(true);
        return app;
    }

    private static void ChangeScene()
    {
        SceneManager.LoadScene("Other");
        // The frame is needed for the scene load to take effect before the asserts.
        Engine.Frame(0.1f);
    }

    [Fact]
    public void ManagerInTheSceneIsFoundAndKept()
    {
        Host.Boot();
        Assert.False(App.UsePowerups);
        var app = MakeApp(true);
        Assert.True(App.UsePowerups);
        Assert.True(App.IsValid);
        ChangeScene();
        Assert.True(app);
        Assert.True(App.UsePowerups);
    }

    [Fact]
    public void DuplicateManagerThrowsAndItsRemovalKeepsTheFirst()
    {
        Host.Boot();
        var app = MakeApp(true);
        Assert.True(App.UsePowerups);
        var copy = MakeApp(false);
        // A second App logs a duplicated-manager error. Destroying that copy does not clear the
        // first one, but destroying the first makes App invalid.
        Assert.True(Host.Logged("[Error] UnityException: Duplicated manager"));
        Object.DestroyImmediate(copy.gameObject);
        Assert.True(App.IsValid);
        Assert.True(App.UsePowerups);
        Object.DestroyImmediate(app.gameObject);
        Assert.False(App.IsValid);
        Assert.False(App.UsePowerups);
    }

    [Fact]
    public void AutoLoadManagerComesFromTheResourcesPrefab()
    {
        Host.Boot();
        Assert.Null(Loaded.Get);
        var prefab = Host.Make<Loaded>();
        prefab.Level = 7;
        Engine.AddPrefab(typeof(Loaded).FullName, prefab.gameObject);
        prefab.gameObject.SetActive(true);
        // Get builds a new instance from the prefab registered under the type's full name. It
        // copies the field value 7 and names the object after the type, without a duplicate error.
        var loaded = Loaded.Get;
        Assert.NotSame(prefab, loaded);
        Assert.Equal(7, loaded.Level);
        Assert.Equal(typeof(Loaded).FullName, loaded.name);
        ChangeScene();
        Assert.Same(loaded, Loaded.Get);
        Assert.False(Host.Logged("Duplicated manager"));
    }

    [Fact]
    public void AutoCreateManagerIsMadeOnceAndNotWhileQuitting()
    {
        Host.Boot();
        var created = Created.Get;
        Assert.Same(created.gameObject, GameObject.Find(typeof(Created).FullName));
        Assert.Same(created, Created.Get);
        Assert.False(Host.Logged("Duplicated manager"));
        // After Quit, Get no longer creates a manager, and the one made earlier is gone.
        Engine.Quit();
        Assert.Null(Created.Get);
        Assert.Null(GameObject.Find(typeof(Created).FullName));
    }
}

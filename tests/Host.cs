using System.Linq;
using UnityEngine;

/// <summary>
/// What the Unity player and scene loader do for a test: a fresh boot of the game's assembly, and
/// objects built as a scene holds them (inactive until their fields are set).
/// </summary>
internal static class Host
{
    public static void Boot(string firstScene = "Test")
    {
        Engine.CameraPermission = false;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Engine.Boot(typeof(App).Assembly, firstScene);
    }

    /// <summary>An inactive object holding a new T: set its fields, then activate it.</summary>
    public static T Make<T>(string name = null, Component parent = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go.AddComponent<T>();
    }

    /// <summary>A child label or button under the given component, wired into its field.</summary>
    public static T Child<T>(Component owner, string field) where T : Component
    {
        var child = Make<T>(field, owner);
        child.gameObject.SetActive(true);
        Engine.Set(owner, field, child);
        return child;
    }

    public static void Frames(int count, float seconds = 0.1f)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Frame(seconds);
        }
    }

    /// <summary>NGUI's click message, as a tap on the button sends it.</summary>
    public static void Click(UIButton button)
    {
        button.gameObject.SendMessage("OnClick", null);
    }

    public static bool Logged(string text)
    {
        return Engine.Log.Any(line => line.Contains(text));
    }
}

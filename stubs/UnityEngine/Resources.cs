// Stand-in for the Unity engine (UnityEngine.Resources): a prefab the host registered under that
// path (Engine.AddPrefab); else, for a ScriptableObject type, Resources/<path>.json beside the
// program read into a new instance; else null.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Prefabs.TryGetValue(path, out var prefab) ? prefab : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (Load(path) is T prefab)
            {
                return prefab;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!typeof(ScriptableObject).IsAssignableFrom(typeof(T)) || !File.Exists(file))
            {
                return null;
            }
            var asset = (T)(Object)ScriptableObject.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager): a load completes at
// the next frame; every object not kept by DontDestroyOnLoad goes, the host's builder for that
// scene (Engine.Scenes) stands in for the scene file, then sceneLoaded is raised.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        internal static void RaiseLoaded(string name)
        {
            if (sceneLoaded == null)
            {
                return;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    handler(new Scene(name), LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Messages.LogException(e);
                }
            }
        }

        internal static void Reset()
        {
            sceneLoaded = null;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Camera): a point of view; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(go => go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>())
                    .FirstOrDefault(camera => camera && camera.enabled);
            }
        }
    }
}

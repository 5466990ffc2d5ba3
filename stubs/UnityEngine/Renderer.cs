// Stand-in for the Unity engine (UnityEngine.Renderer): holds the material; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
    }
}

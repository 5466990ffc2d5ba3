// Stand-in for the Unity engine (UnityEngine.Texture): an image asset; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}

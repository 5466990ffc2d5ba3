// Stand-in for the Unity engine (UnityEngine.AndroidJavaClass): a Java class, for its static members.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaHandles.FindClass(className), null)
        {
        }
    }
}

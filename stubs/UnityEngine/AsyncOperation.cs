// Stand-in for the Unity engine (UnityEngine.AsyncOperation): an operation a coroutine can wait on.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

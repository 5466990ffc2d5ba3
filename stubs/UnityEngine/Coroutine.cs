// Stand-in for the Unity engine (UnityEngine.Coroutine): a running coroutine, stepped once a
// frame by the engine.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly int frame;
        internal object waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, int frame)
        {
            this.owner = owner;
            this.routine = routine;
            this.frame = frame;
        }
    }
}

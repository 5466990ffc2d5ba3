// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): a script whose messages (Awake,
// OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy...) the engine finds by name, whatever
// their access, and calls in Unity's order.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal bool Runnable
        {
            get { return !destroyed && awoken && enabled && gameObject.activeInHierarchy; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.Coroutines.RemoveAll(c => c.routine == routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Engine.Invoke(this, methodName, Time.time + time, repeatRate));
        }
    }
}

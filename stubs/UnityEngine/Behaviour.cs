// Stand-in for the Unity engine (UnityEngine.Behaviour): a component that can be enabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    Messages.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.GameObject): an object of the scene holding
// components, with Unity's active state and lifecycle messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset)
                {
                    return false;
                }
                for (var t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf || destroyed)
            {
                return;
            }
            var before = Engine.ActiveObjects(this);
            _activeSelf = value;
            Engine.ActivationChanged(before, Engine.ActiveObjects(this));
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)System.Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found && component)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var component in t.gameObject.components)
            {
                if (component is T c && component)
                {
                    found.Add(c);
                }
            }
            foreach (var child in t.children)
            {
                Collect(child, includeInactive, found);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object, whatever its access.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.Runnable)
                {
                    Messages.Send(behaviour, methodName, value);
                }
            }
        }
    }
}

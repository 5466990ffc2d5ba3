// Stand-in for the Unity engine (UnityEngine.Transform): position, rotation and scale of a
// GameObject, and its place in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; private set; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void SetParent(Transform newParent)
        {
            var before = Engine.ActiveObjects(gameObject);
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Engine.ActivationChanged(before, Engine.ActiveObjects(gameObject));
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.SerializeField): a private field that is serialized.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

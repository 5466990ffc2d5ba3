// Stand-in for the Unity engine (UnityEngine.ExecuteInEditMode): an editor hint; there is no editor.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

// Stand-in for the Unity engine (UnityEngine.jvalue): a JNI argument; l is an object handle.
using System;

namespace UnityEngine
{
    public struct jvalue
    {
        public IntPtr l;
    }
}

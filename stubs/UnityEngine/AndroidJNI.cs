// Stand-in for the Unity engine (UnityEngine.AndroidJNI): raw JNI calls over the handles of
// JavaHandles.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            var method = (MethodInfo)JavaHandles.Get(methodID);
            return JavaHandles.Add(method.Invoke(JavaHandles.Get(obj), args.Select(arg => JavaHandles.Get(arg.l)).ToArray()));
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.AndroidJNIHelper): method ids and argument arrays
// over the handles of JavaHandles.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            var type = (Type)JavaHandles.Get(javaClass);
            return JavaHandles.Add(type.GetMethods().First(m => m.Name == methodName && !m.IsStatic));
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return args.Select(arg => new jvalue { l = arg is AndroidJavaObject javaObject ? javaObject.GetRawObject() : JavaHandles.Add(arg) }).ToArray();
        }
    }
}

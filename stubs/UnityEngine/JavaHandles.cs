// Part of the Unity engine stand-in's Android JNI: there is no Java VM, so a Java class name
// reaches the C# stand-in whose full name is that Java name, and raw JNI pointers are handles to
// C# objects, classes and methods.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class JavaHandles
    {
        private static readonly Dictionary<IntPtr, object> _objects = new Dictionary<IntPtr, object>();
        private static long _next;

        internal static Type FindClass(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(className))
                .FirstOrDefault(found => found != null);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        internal static IntPtr Add(object obj)
        {
            if (obj == null)
            {
                return IntPtr.Zero;
            }
            var handle = new IntPtr(++_next);
            _objects[handle] = obj;
            return handle;
        }

        internal static object Get(IntPtr handle)
        {
            return handle == IntPtr.Zero ? null : _objects[handle];
        }

        internal static void Release(IntPtr handle)
        {
            _objects.Remove(handle);
        }

        internal static object Unwrap(object arg)
        {
            return arg is AndroidJavaObject javaObject ? javaObject.instance : arg;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject): a Java object, here an instance
// of the C# stand-in named after its Java class (see JavaHandles).
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type type;
        internal readonly object instance;
        private IntPtr _rawObject;
        private IntPtr _rawClass;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaHandles.FindClass(className);
            instance = Activator.CreateInstance(type, args.Select(JavaHandles.Unwrap).ToArray());
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public IntPtr GetRawObject()
        {
            if (_rawObject == IntPtr.Zero)
            {
                _rawObject = JavaHandles.Add(instance);
            }
            return _rawObject;
        }

        public IntPtr GetRawClass()
        {
            if (_rawClass == IntPtr.Zero)
            {
                _rawClass = JavaHandles.Add(type);
            }
            return _rawClass;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(BindingFlags.Static, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(BindingFlags.Static, methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(BindingFlags.Instance, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            var field = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
            return Result<T>(field != null ? field.GetValue(null) : type.GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public).GetValue(null));
        }

        public void Dispose()
        {
            JavaHandles.Release(_rawObject);
            JavaHandles.Release(_rawClass);
            _rawObject = _rawClass = IntPtr.Zero;
        }

        private object Invoke(BindingFlags flags, string methodName, object[] args)
        {
            // The method is picked by name and argument count only, the first match winning,
            // unlike Unity, which resolves the JNI signature from the argument types.
            var method = type.GetMethods(flags | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                // A missing method throws a plain Exception here, where Unity throws
                // AndroidJavaException.
                throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            }
            return method.Invoke(flags == BindingFlags.Static ? null : instance, args.Select(JavaHandles.Unwrap).ToArray());
        }

        private static T Result<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }
    }
}

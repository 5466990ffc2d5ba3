/*
 * Builds a new Java java.util.HashMap through JNI from a string-keyed C# dictionary. Every value
 * is stored as its ToString text, so the map only ever holds Java strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityAndroidJNI = UnityEngine.AndroidJNI;
using UnityAndroidJNIHelper = UnityEngine.AndroidJNIHelper;
using UnityAndroidJavaObject = UnityEngine.AndroidJavaObject;

namespace BRIBEVEL
{
    public static class AndroidUtils
    {
        public static AndroidJavaObject HashMapFromDictionary(
            this IDictionary<string, object> parameters)
        {
            var javaHashMapObject = new AndroidJavaObject("java.util.HashMap");
            // A null dictionary gives an empty map rather than null.
            if (parameters != null)
            {
                // The put method ID is looked up once and reused for every entry.
                IntPtr methodPut = UnityAndroidJNIHelper.GetMethodID(
                    javaHashMapObject.GetRawClass(), "put",
                    "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

                object[] args = new object[2];
                foreach (var kvp in parameters)
                {
                    // Entries with an empty key are skipped, as are values that are null or print
                    // as empty, so {"a": ""} adds nothing.
                    if (kvp.Key != null && !String.IsNullOrEmpty(kvp.Key) && kvp.Value != null && !String.IsNullOrEmpty(kvp.Value.ToString()))
                    {
                        // Disposing these wrappers after put releases only the C# side references;
                        // the map keeps the Java strings reachable.
                        using (var k = new AndroidJavaObject("java.lang.String", kvp.Key))
                        using (var v = new AndroidJavaObject("java.lang.String", kvp.Value.ToString()))
                        {
                            args[0] = k;
                            args[1] = v;
                            UnityAndroidJNI.CallObjectMethod(javaHashMapObject.GetRawObject(),
                                methodPut,
                                UnityAndroidJNIHelper.CreateJNIArgArray(args));
                        }
                    }
                }
            }

            // The map is not disposed here, so releasing it falls to the caller.
            return javaHashMapObject;
        }
    }
}

/*
 * Adds a StartCoroutine<T> extension on MonoBehaviour that builds a Coroutine<T> from the
 * behaviour and the enumerator.
 */
using UnityEngine;
using System.Collections;

namespace BRIBEVEL
{
    public static class CoroutineExtensions
    {
        public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator wrapped)
        {
            return new Coroutine<T>(obj, wrapped);
        }
    }
}

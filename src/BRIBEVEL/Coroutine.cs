/*
 * Runs an enumerator as a Unity coroutine on a given MonoBehaviour and records how it ends. The
 * first yielded value of type T becomes Value, an exception thrown while stepping is rethrown from
 * Value, and Cancel ends the run with an OperationCanceledException. Each ending goes through
 * Finish, which disposes the enumerator, raises Finished and drops the owner and handlers.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace BRIBEVEL
{
    public class Coroutine<T>
    {
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Polish")]
        public event Action Finished;

        public T Value
        {
            // Reading before the run ends, or after it ran out without a T, throws
            // InvalidOperationException.
            get
            {
                if (_exception != null) {
                    throw _exception;
                }

                if (!_hasValue) {
                    throw new InvalidOperationException();
                }

                return _value;
            }
        }

        public bool HasValue
        {
            get { return _hasValue; }
        }

        public Coroutine InternalCoroutine
        {
            get { return _internalCoroutine; }
        }

        public static explicit operator UnityEngine.Coroutine(Coroutine<T> val)
        {
            return val.InternalCoroutine;
        }

        public static explicit operator T(Coroutine<T> c)
        {
            return c.Value;
        }

        public bool IsCancelled
        {
            get { return _exception is OperationCanceledException; }
        }

        public Coroutine(MonoBehaviour owner, IEnumerator wrapped)
        {
            _owner = owner;
            _wrapped = wrapped;
            _wrapper = WrapperCoroutine();
            // StartCoroutine runs the first step at once, so a run that yields a T straight away
            // finishes before any Finished handler can be added.
            _internalCoroutine = _owner.StartCoroutine(_wrapper);
        }

        public void Cancel()
        {
            // Finish clears the owner, so a coroutine that ended with a value is left as it is.
            if (_exception != null || _owner == null) {
                return;
            }

            _owner.StopCoroutine(_wrapper);

            _exception = new OperationCanceledException();

            Finish();
        }

        private IEnumerator WrapperCoroutine()
        {
            while (true) {
                // Only MoveNext sits in the try, since C# forbids yield return inside a try block
                // that has a catch clause.
                try {
                    if (!_wrapped.MoveNext()) {
                        break;
                    }
                }
                catch (Exception e) {
                    _exception = e;
                    break;
                }

                object current = _wrapped.Current;

                // The matching value is kept, not passed on: yielding an int 5 from a
                // Coroutine<int> sets Value to 5 and ends the run.
                if (current != null && current is T) {
                    _value = (T)current;
                    _hasValue = true;
                    break;
                }

                // Other yields go to Unity unchanged, so waits such as WaitForSeconds still take
                // effect.
                yield return _wrapped.Current;
            }

            Finish();
        }

        private void Finish()
        {
            ((IDisposable)_wrapped).Dispose();

            if (Finished != null) {
                Finished();
            }

            // Clearing the owner is what marks the run as ended for Cancel; clearing Finished
            // keeps handlers from being held or called again.
            _owner = null;
            Finished = null;
        }

        private bool _hasValue;
        private T _value;
        private Exception _exception;
        private MonoBehaviour _owner;
        private IEnumerator _wrapper;
        private IEnumerator _wrapped;
        private Coroutine _internalCoroutine;
    }
}

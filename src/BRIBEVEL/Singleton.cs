using UnityEngine;

namespace BRIBEVEL
{
    /// <summary>
    /// Singleton base class
    /// </summary>
    /// <typeparam name="T">The type of Singleton</typeparam>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected Singleton() { }

        /// <summary>
        /// Returns the cached instance, or the first active one found in the loaded scenes, which
        /// is then cached; returns null when none exists.
        /// </summary>
        protected static T Instance
        {
            get
            {
                if (_instance) {
                    return _instance;
                }

                // Searching the scene is slow, so it only happens while nothing is cached.
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance) {
                    return _instance;
                }

                return null;
            }

            set
            {
                _instance = value;                
            }
        }
        
        /// <summary>
        /// Only the registered instance clears the cache, so destroying a stray copy leaves the
        /// real one in place.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_instance == this) {
                Clear();
            }
        }

        public void Clear()
        {
            _instance = null;
        }

        /// <summary>
        /// Destroys the registered instance at once; its OnDestroy then clears the cache.
        /// </summary>
        public void Reset()
        {
            if (_instance != null) {
                DestroyImmediate(_instance.gameObject);
            }
        }
        
        /// <summary>
        /// Checks only the cache and never searches the scene, so it can be false while an
        /// unregistered instance exists.
        /// </summary>
        public static bool IsValid {
            get { return _instance != null; }
        }
        
        private static T _instance;
    }
    
    /// <summary>
    /// Singleton base class that auto loads a prefab is none si setup.
    /// This prefab will be loaded from a Resource/T path.
    /// </summary>
    /// <typeparam name="T">The type of Singleton</typeparam>
    public abstract class AutoLoadSingleton<T> : Singleton<T> where T : MonoBehaviour
    {
        protected AutoLoadSingleton()
        {
        }

        public static void Create()
        {
            // Does nothing once the application is quitting, so no prefab is spawned during
            // shutdown.
            if (_quitting || Singleton<T>.Instance != null)
                return;

            // The prefab must sit directly in a Resources folder, named after T's full type name
            // including its namespace.
            var prefab = Resources.Load(typeof(T).FullName) as GameObject;

            // A missing prefab, or one without a T component, leaves the instance null with no
            // error.
            if (prefab == null)
                return;

            var c = prefab.GetComponent<T>();

            if (c == null)
                return;

            var clone = Instantiate<T>(c);
            if (clone != null) {
                clone.name = typeof (T).FullName;
                Singleton<T>.Instance = clone;
            }
            
            return;
        }

        protected new static T Instance
        {
            get
            {
                T instance = Singleton<T>.Instance;
                if (instance)
                    return instance;

                AutoLoadSingleton<T>.Create();
                return Singleton<T>.Instance;
            }
        }

        /// <summary>
        /// Sets the quitting flag so late accesses during shutdown return null instead of creating
        /// a new instance.
        /// </summary>
        protected virtual void OnApplicationQuit()
        {
            _quitting = true;
        }

        private static bool _quitting;
    }

    /// <summary>
    /// Singleton base class that auto creates a new GameObject if none is setup.
    /// Not preferred, is much better to have those already setup objects in the scene.
    /// </summary>
    /// <typeparam name="T">The type of Singleton</typeparam>
    public abstract class AutoCreateSingleton<T> : Singleton<T> where T : MonoBehaviour
    {
        protected AutoCreateSingleton() {}

        /// <summary>
        /// Creates a new GameObject named after T's full type name, holding only a fresh T
        /// component.
        /// </summary>
        protected static void Create()
        {
            if (_quitting || Singleton<T>.Instance != null)
                return;

            var go = new GameObject(typeof(T).FullName);
            Singleton<T>.Instance = go.AddComponent<T>();
        }

        protected new static T Instance
        {
            get
            {
                T instance = Singleton<T>.Instance;
                if (instance)
                    return instance;

                AutoCreateSingleton<T>.Create();
                return Singleton<T>.Instance;
            }
        }

        protected virtual void OnApplicationQuit()
        {
            _quitting = true;
        }

        private static bool _quitting;
    }
}

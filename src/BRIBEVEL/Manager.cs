using UnityEngine;

namespace BRIBEVEL
{
    /// <summary>
    /// Manager base class.
    /// </summary>
    /// <typeparam name="T">The type of Manager.</typeparam>
    public abstract class Manager<T> : Singleton<T> where T : MonoBehaviour
    {
        protected Manager() { }

        /// <summary>
        /// Throws if an instance is already registered, so a second copy of the manager fails
        /// loudly instead of running alongside the first.
        /// </summary>
        protected virtual void Awake()
        {
            if (IsValid) {
                throw new UnityException("Duplicated manager" );
            }
            
            // Keeps the manager alive across scene loads, so there is one instance for the whole
            // session.
            DontDestroyOnLoad(gameObject);
        }
    }
    
    /// <summary>
    /// Extends manager with an auto load instance when somebody tries to access the Singleton.
    /// Loads a prefab in a Resources/T folder
    /// </summary>
    /// <typeparam name="T">The type of Manager</typeparam>
    public abstract class AutoLoadManager<T> : AutoLoadSingleton<T> where T : MonoBehaviour
    {
        protected AutoLoadManager()
        {
        }

        /// <summary>
        /// Same duplicate check as Manager; an instance created by Create is registered only after
        /// Instantiate returns, so its own Awake still sees no registered instance.
        /// </summary>
        protected virtual void Awake()
        {
            if (IsValid) {
                throw new UnityException("Duplicated manager" );
            }
            
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Extends manager with an auto create instance when somebody tries to access the Singleton.
    /// Creates a new GameObject holding T
    /// </summary>
    /// <typeparam name="T">The type of Manager</typeparam>
    public abstract class AutoCreateManager<T> : AutoCreateSingleton<T> where T : MonoBehaviour
    {
        protected AutoCreateManager()
        {
        }

        /// <summary>
        /// Same duplicate check as Manager; Create registers the new component only after
        /// AddComponent returns, after its Awake has run.
        /// </summary>
        protected virtual void Awake()
        {
            if (IsValid) {
                throw new UnityException("Duplicated manager" );
            }
            
            DontDestroyOnLoad(gameObject);
        }
    }
}

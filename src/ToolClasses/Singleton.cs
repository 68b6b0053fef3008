using UnityEngine;
using UnityEngine.SceneManagement;

namespace ToolClasses
{
    /// <summary>
    /// Plain MonoBehaviour scene singleton. T must be the deriving class itself.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T _instance;

        //We inherit from this so that we can create control methods for this class.
        public static T Instance
        {
            get
            {
                //if the instance isnt cached, find it.
                if (_instance == null)
                {
                    // The lookup runs when nothing is cached or the cached object was destroyed.
                    // Inactive objects are not found. With several matches the first is kept; with
                    // none this returns null.
                    T[] found = UnityEngine.Object.FindObjectsOfType<T>();
                    if (found.Length > 0)
                    {
                        Singleton<T>._instance = found[0];
                        if (found.Length > 1)
                        {
                            Debug.LogWarning("[EFSingleton] Something went really wrong " +
                                " - there should never be more than 1 singleton!" +
                                " Reopening the scene might fix it " + typeof(T).ToString());
                        }
                    }
                    else
                    {
                        Debug.LogError("[EFSingleton] Something went really wrong " +
                          " - there should never be less than 1 singleton!" +
                          " Reopening the scene might fix it " + typeof(T).ToString());
                    }
                }
                return _instance;
            }

            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// True once an instance has woken (or been found); polled by callers that must not
        /// trigger the lookup's error while the scene is still starting.
        /// </summary>
        public static bool IsReady()
        {
            return _instance != null;
        }

        //Creates a short hand for EVERY Singleton, so we dont have to write Singleton<T>.Instance.
        public static T I
        {
            get
            {
                return Instance;
            }
        }

        //Initialize the Singleton's instance
        public virtual void Awake()
        {
            // The last instance to wake overwrites the cached one. Overrides of Awake must call
            // this base method, or the instance is only found lazily.
            Singleton<T>.Instance = (T)this;
        }
    }
}

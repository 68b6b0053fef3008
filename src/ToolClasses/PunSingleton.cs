using UnityEngine;
using Photon.Pun;

namespace ToolClasses
{
    /// <summary>
    /// A scene singleton that also receives Photon callbacks. T must be the deriving class itself.
    /// </summary>
    public abstract class PunSingleton<T> : MonoBehaviourPunCallbacks where T : PunSingleton<T>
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
                    // FindObjectsOfType skips inactive objects. If several are found, the first
                    // one returned is used; if none are found, this returns null.
                    T[] found = Object.FindObjectsOfType<T>();
                    if (found.Length > 0)
                    {
                        _instance = found[0];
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

        //Creates a short hand for EVERY Singleton, so we dont have to write PunSingleton<T>.Instance.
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
            // The last instance to wake overwrites the cached one. Subclasses that override Awake
            // must call this base method to register.
            PunSingleton<T>.Instance = (T)this;
        }
    }
}

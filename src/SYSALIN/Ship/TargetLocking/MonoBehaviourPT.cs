using UnityEngine;

namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// The persistent coroutine host: one object kept across scenes that runs and stops
    /// coroutines on behalf of components.
    /// </summary>
    public class MonoBehaviourPT : MonoBehaviour
    {
        private static MonoBehaviourPT _instance;

        public static MonoBehaviourPT Instance
        {
            get
            {
                if (_instance == null)
                {
                    var host = new GameObject(nameof(MonoBehaviourPT));
                    DontDestroyOnLoad(host);
                    _instance = host.AddComponent<MonoBehaviourPT>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stops every coroutine that <paramref name="owner"/> runs.
        /// </summary>
        public void StopCoroutines(MonoBehaviour owner)
        {
            if (owner != null)
            {
                owner.StopAllCoroutines();
            }
        }
    }
}

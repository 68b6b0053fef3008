using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The local game's root object: the start flow switches it on and off, and code that is not
    /// a MonoBehaviour runs its coroutines through it.
    /// </summary>
    public class LocalGame : MonoBehaviour
    {
        private static LocalGame _instance;

        /// <summary>
        /// The local game, made on first use (with the start flow's context) when the scene holds
        /// none.
        /// </summary>
        public static LocalGame Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(nameof(LocalGame)).AddComponent<LocalGame>();
                    _instance.gameObject.AddComponent<Code.Client.Game.GameLoopStateMachine.GSContext>();
                }
                return _instance;
            }
        }

        public GameObject GameObject => gameObject;

        public CoroutineHelper CoroutineHelper => global::CoroutineHelper.Current;

        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}

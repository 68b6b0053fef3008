using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Looks after the players waiting to play in the escape pod: the role of the pod's chair.
    /// </summary>
    public class WaitToPlayManager : MonoBehaviour
    {
        /// <summary>
        /// What the pod's chair is doing.
        /// </summary>
        public class ChairRole
        {
            public bool WorkingTerminal { get; private set; }

            /// <summary>
            /// The seated player turned to the pod's terminal.
            /// </summary>
            public void Chair_OnWorkingTerminal()
            {
                WorkingTerminal = true;
            }

            public void Chair_OnLeftTerminal()
            {
                WorkingTerminal = false;
            }
        }

        public static WaitToPlayManager Instance { get; private set; }

        public readonly ChairRole chairRole = new ChairRole();

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}

// Stand-in for In-game Debug Console (IngameDebugConsole): the console's scene component; its UI is plain.
using UnityEngine;

namespace IngameDebugConsole
{
    /// <summary>
    /// The console in the scene: keeps whether its UI is shown; draws nothing.
    /// </summary>
    public class DebugLogManager : MonoBehaviour
    {
        public static DebugLogManager Instance { get; private set; }

        public bool IsUIEnabled { get; private set; } = true;

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void SetUIEnabled(bool state)
        {
            IsUIEnabled = state;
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

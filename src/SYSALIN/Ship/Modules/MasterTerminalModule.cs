using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Ties a screen (the galaxy map) to the terminal module that shows it: the one set, else the
    /// one on the object or above it.
    /// </summary>
    public class MasterTerminalModule : MonoBehaviour
    {
        [SerializeField] public TerminalModule terminal;

        public TerminalModule Terminal => terminal != null ? terminal : GetComponentInParent<TerminalModule>();
    }
}

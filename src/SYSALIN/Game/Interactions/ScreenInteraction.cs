using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Game.Interactions
{
    /// <summary>
    /// A screen the player interacts with; the one enabled last is the active one, and it passes on
    /// the interaction events its screen raises.
    /// </summary>
    public class ScreenInteraction : MonoBehaviour
    {
        public static ScreenInteraction ActiveScreenInteraction { get; private set; }

        /// <summary>
        /// Raised with the event's name when the screen triggers an interaction event.
        /// </summary>
        public readonly HubEvent<string> OnInteractionEventTriggered = new HubEvent<string>();

        public void OnEnable()
        {
            ActiveScreenInteraction = this;
        }

        public void OnDisable()
        {
            if (ActiveScreenInteraction == this)
            {
                ActiveScreenInteraction = null;
            }
        }
    }
}

using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
    /// <summary>
    /// PoolableDamageVE's intro and outro: the style property each of its transitions animates, the
    /// state that marks it out, and the removal of the handlers Initialize registers.
    /// </summary>
    public partial class PoolableDamageVE
    {
        public const string IN_STATE = "IN";
        public const string OUT_STATE = "OUT";

        /// <summary>
        /// The style property the intro (pop-in) transition animates.
        /// </summary>
        public string IntroPropertyName()
        {
            return "scale";
        }

        /// <summary>
        /// The style property the outro (fade-out) transition animates.
        /// </summary>
        public string OutroPropertyName()
        {
            return "opacity";
        }

        /// <summary>
        /// Whether the element is in its OUT state (its outro has been started).
        /// </summary>
        public bool IsOut()
        {
            return state == OUT_STATE;
        }

        /// <summary>
        /// Takes off the handlers Initialize registers, so a reused element holds one detach handler
        /// per use.
        /// </summary>
        public void UnRegisterInitializers()
        {
            UnregisterCallback<DetachFromPanelEvent>(OnDetached);
        }
    }
}

namespace Client.Player.Interactions
{
    using SYSALIN.Client.Player.Interactions;
    using UnityEngine;

    /// <summary>
    /// The local player's on-foot character as the HUD reads it: the interaction mode of the
    /// item in their hands.
    /// </summary>
    public class FpsCharacterController : MonoBehaviour
    {
        /// <summary>
        /// The local character woken last; null before one wakes.
        /// </summary>
        public static FpsCharacterController Instance { get; private set; }

        /// <summary>
        /// The interaction mode of the item in the character's main hand; raises its change.
        /// </summary>
        public EventVariable<InteractionMode> PrimaryItemMode = new EventVariable<InteractionMode>(InteractionMode.NotSet);

        public void Awake()
        {
            Instance = this;
        }
    }
}

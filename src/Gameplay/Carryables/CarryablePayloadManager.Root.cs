using UnityEngine.UIElements;

namespace Gameplay.Carryables
{
    /// <summary>
    /// The payload manager's place on the pilot's HUD.
    /// </summary>
    public partial class CarryablePayloadManager
    {
        /// <summary>
        /// The HUD element ("payload-root") under which the ship's payloads are shown; set by the
        /// pilot HUD when it wakes.
        /// </summary>
        [System.NonSerialized]
        public VisualElement Root;
    }
}

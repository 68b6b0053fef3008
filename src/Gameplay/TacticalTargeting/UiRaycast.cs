using System;
using UI.ObjectMarker;

namespace Gameplay.TacticalTargeting
{
    /// <summary>
    /// The pointer's ray through the HUD, as the tactical abilities follow it.
    /// </summary>
    public static class UiRaycast
    {
        /// <summary>
        /// Told with the marker each time the pointer comes to rest on one.
        /// </summary>
        public static event Action<MarkerVE> OnFocusedItem;
    }
}

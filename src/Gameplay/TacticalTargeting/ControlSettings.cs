using UnityEngine;

namespace Gameplay.TacticalTargeting
{
    /// <summary>
    /// The keys of the tactical controls; Def holds the ones in use.
    /// </summary>
    public class ControlSettings
    {
        public static ControlSettings Def { get; } = new ControlSettings();

        /// <summary>
        /// Held to lock on to a marker that would not be locked on its own.
        /// </summary>
        public KeyCode targetLockKey = KeyCode.LeftShift;

        /// <summary>
        /// Pressed to act on the marker in focus.
        /// </summary>
        public KeyCode interactKey = KeyCode.E;
    }
}

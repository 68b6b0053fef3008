using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Where the debug pages find the scene's managers: each manager registers itself here when it
    /// wakes.
    /// </summary>
    public static class ReferenceRegistry
    {
        public static InputManager InputManager => InputManager.Instance;

        public static HudManager HudManager { get; set; }

        public static WorldManager WorldManager { get; set; }

        /// <summary>
        /// The object that set the scene up; the debug pages update only once it is there.
        /// </summary>
        public static MonoBehaviour Setup { get; set; }
    }
}

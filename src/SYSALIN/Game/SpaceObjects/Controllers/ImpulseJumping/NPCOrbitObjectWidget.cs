using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The widget that picks an orbit object for the NPC test commands; holds the object picked.
    /// </summary>
    public class NPCOrbitObjectWidget : MonoBehaviour
    {
        /// <summary>
        /// The object picked now; null while none is.
        /// </summary>
        public static GameObject CurrentTarget { get; set; }
    }
}

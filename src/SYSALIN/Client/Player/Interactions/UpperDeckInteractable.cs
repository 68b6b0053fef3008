using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// An interactable on the ship's upper deck, reachable from below when the player looks up at
    /// a flat surface above; it can be limited to the clear view or to players outside the ship.
    /// </summary>
    public class UpperDeckInteractable : AbstractInteractable
    {
        /// <summary>
        /// Only usable while the player has clear view (no obstruction overhead).
        /// </summary>
        [SerializeField] public bool RestrictToClearview;

        /// <summary>
        /// Only usable from outside the ship's hull.
        /// </summary>
        [SerializeField] public bool RestrictToOutside;

        /// <summary>
        /// How directly the surface must face the player (dot of the direction to the player and
        /// the surface normal) to be used from below.
        /// </summary>
        [SerializeField] public float DOT_THRESHOLD = 0.5f;
    }
}

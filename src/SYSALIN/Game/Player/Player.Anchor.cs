using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Where the player stands, as areas and triggers test it.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The point the player stands at: its own transform.
        /// </summary>
        public Transform AnchorPoint => transform;
    }
}

using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The colours of the game's debug drawing.
    /// </summary>
    public static class CGC
    {
        /// <summary>
        /// The colour of networked movement (the multiplayer objects' paths).
        /// </summary>
        public static readonly Color MMO = Color.magenta;
    }
}

using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The physics layers the game's raycasts look at.
    /// </summary>
    public static partial class CGLayers
    {
        public const string INTERACTABLE_LAYER_NAME = "Interactable";

        /// <summary>
        /// The layer of everything the player can point at and use.
        /// </summary>
        public static LayerMask Interactable => LayerMask.GetMask(INTERACTABLE_LAYER_NAME);
    }
}

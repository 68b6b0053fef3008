using UnityEngine;

namespace SYSALIN.Game
{
    public partial class GameplayManager
    {
        /// <summary>
        /// The layers characters collide with: the static and the moving platforms.
        /// </summary>
        public static int CHARACTER_ENVIRONMENT_LAYER_MASK => LayerMask.GetMask("StaticPlatform", "MovingPlatform");
    }
}

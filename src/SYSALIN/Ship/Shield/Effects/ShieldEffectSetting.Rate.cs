using UnityEngine;

namespace SYSALIN.Ship.Shield.Effects
{
    public partial class ShieldEffectSetting
    {
        /// <summary>
        /// How fast the emitter colour moves to the shield state's colour (0 to 1).
        /// </summary>
        [Range(0f, 1f)]
        public float changeRate;
    }
}

using System;

namespace Presentation.PlayerDamageEffects.PostEffects
{
    /// <summary>
    /// The low-oxygen screen effect: it starts once the oxygen left falls below
    /// oxygenLevelPercentage and drives its local post-process volume along with its material.
    /// </summary>
    [Serializable]
    public class OxygenPlayerPostEffect : PlayerPostEffectSequence
    {
        /// <summary>
        /// Fraction of oxygen (0 to 1) below which the effect shows; 0.4 starts it at 40% left.
        /// </summary>
        public float oxygenLevelPercentage;

        /// <summary>
        /// Local post-process volume given the same intensity as the material.
        /// </summary>
        public LocalPostProcessIntensity oxygenRigidbodyLp;
    }
}

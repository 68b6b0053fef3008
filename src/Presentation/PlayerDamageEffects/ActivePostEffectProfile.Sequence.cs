using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// The screen-effect side of an active profile: the material it draws on and the sequence
    /// that drives it, as ScreenEffectApplier sets them up and its observers read them.
    /// </summary>
    public abstract partial class ActivePostEffectProfile
    {
        /// <summary>
        /// Material the current sequence writes its intensity to.
        /// </summary>
        public Material TargetMaterial;

        /// <summary>
        /// Sequence of the PlayerPostEffectsType this profile was made from.
        /// </summary>
        public PlayerPostEffectSequence CurrentSequence;
    }
}

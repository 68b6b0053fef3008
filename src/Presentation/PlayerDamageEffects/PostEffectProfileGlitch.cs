using System;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Glitches the view; its intensity drives every glitch setting alike.
    /// </summary>
    [Serializable]
    public class PostEffectProfileGlitch : PostEffectProfileProperty
    {
    }
}

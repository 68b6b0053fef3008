using System;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Adds film grain; its intensity is the grain's intensity.
    /// </summary>
    [Serializable]
    public class PostEffectProfileFilmGrain : PostEffectProfileProperty
    {
    }
}

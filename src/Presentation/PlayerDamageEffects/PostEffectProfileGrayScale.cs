using System;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Drains the view's color; at full intensity the view is gray.
    /// </summary>
    [Serializable]
    public class PostEffectProfileGrayScale : PostEffectProfileProperty
    {
    }
}

using System;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Tints the view toward Color; at full intensity the color filter is Color.
    /// </summary>
    [Serializable]
    public class PostEffectProfileColor : PostEffectProfileProperty
    {
        public Color Color = Color.white;
    }
}

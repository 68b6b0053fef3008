/*
 * Holds one impact effect template; each property casts it with as, so it is null unless the
 * template is that kind.
 */
using System;

namespace BufferedEvents.Impacts
{
    [Serializable]
    public class EffectPoolData
    {
        public PoolableImpactFX TemplateFX;

        public PoolableImpactSound SFXToInstantiate => TemplateFX as PoolableImpactSound;

        public PoolableImpactVisual VFXToInstantiate => TemplateFX as PoolableImpactVisual;
    }
}

using System;

namespace BufferedEvents.Impacts
{
    [Serializable]
    public class EffectPoolData
    {
        public PoolableImpactFX TemplateFX;
    }
}

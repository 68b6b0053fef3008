using System;
using Gameplay.Utilities;

namespace SYSALIN.Space
{
    /// <summary>
    /// A spacecraft's shield figures: the generator's downtime in seconds, the shield's hit
    /// points, and the source its generator modifiers carry.
    /// </summary>
    [Serializable]
    public class SpaceCraftStatsPackage
    {
        public float ShieldGeneratorDowntime = 3f;
        public float MaxShieldHP = 100f;

        [NonSerialized] public IModifierSource ShieldSource = new ModifierSource();
    }
}

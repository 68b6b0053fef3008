using System;

namespace Client.Player.Interactions
{
    /// <summary>
    /// The base values of one module effect: its capacity, effect and resistance.
    /// </summary>
    [Serializable]
    public class EffectCore
    {
        public int baseCapacity;
        public int baseEffect;
        public int baseResistance;
    }
}

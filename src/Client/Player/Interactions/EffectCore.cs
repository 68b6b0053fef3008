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

        /// <summary>
        /// Coolant taken in from each coolant source (by the environment's coolant indexes).
        /// </summary>
        public int[] coolantEffects = new int[2];

        /// <summary>
        /// Coolant given off by radiation.
        /// </summary>
        public int radiativeCoolant;

        /// <summary>
        /// The coolant from the source at that index; 0 for an unknown source.
        /// </summary>
        public int GetCoolantEffect(int coolantIndex)
        {
            return coolantEffects != null && coolantIndex >= 0 && coolantIndex < coolantEffects.Length ? coolantEffects[coolantIndex] : 0;
        }

        public int GetRadiativeCoolant()
        {
            return radiativeCoolant;
        }
    }
}

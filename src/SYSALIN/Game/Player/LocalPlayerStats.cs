using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's running values (health, flashlight charge) and the stats that bound
    /// them.
    /// </summary>
    public class LocalPlayerStats
    {
        public float health = 100f;
        public readonly EventVariable<float> FlashlightCapacity = new EventVariable<float>(100f);
        public readonly Dictionary<CsStat, float> stats = new Dictionary<CsStat, float>
        {
            { CsStat.MaxHealth, 100f },
            { CsStat.MaxFlashlightCapacity, 100f },
        };

        /// <summary>
        /// The stat's value; 0 for a stat that was never set.
        /// </summary>
        public float GetStat(CsStat stat)
        {
            return stats.TryGetValue(stat, out var value) ? value : 0f;
        }

        public void SetStat(CsStat stat, float value)
        {
            stats[stat] = value;
        }
    }
}

using System.Collections.Generic;
using Gameplay.Perks;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The level the player has bought of each perk buff and the stat mods that level gives.
    /// </summary>
    public class PerkBuffLevelsHandler
    {
        public readonly Dictionary<PerkBuff, int> levels = new Dictionary<PerkBuff, int>();

        public int GetBuffLevel(PerkBuff buff)
        {
            return buff != null && levels.TryGetValue(buff, out int level) ? level : 0;
        }

        public void SetBuffLevel(PerkBuff buff, int level)
        {
            levels[buff] = level;
        }

        /// <summary>
        /// The mods of the level bought; none before the first level.
        /// </summary>
        public List<StatMod> GetMods(PerkBuff buff)
        {
            int level = GetBuffLevel(buff);
            if (level <= 0 || buff.Levels == null || buff.Levels.Count == 0)
            {
                return new List<StatMod>();
            }
            var mods = buff.Levels[System.Math.Min(level, buff.Levels.Count) - 1].Mods;
            return mods != null ? new List<StatMod>(mods) : new List<StatMod>();
        }
    }
}

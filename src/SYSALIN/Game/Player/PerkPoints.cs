using Gameplay.Perks;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's perk points: how many are left to spend, and buying buff levels with them.
    /// </summary>
    public class PerkPoints
    {
        /// <summary>
        /// The points and the levels they bought.
        /// </summary>
        public class PointsData
        {
            public readonly PerkBuffLevelsHandler levels;
            public int Available;

            public PointsData(PerkBuffLevelsHandler levels)
            {
                this.levels = levels;
            }

            /// <summary>
            /// True when a point is left and the buff can still be bought a level higher.
            /// </summary>
            public bool CanAfford(PerkBuff buff)
            {
                return buff != null && !buff.BuyingDisabled && Available > 0 && !Bought(buff);
            }

            /// <summary>
            /// True once every level of the buff is bought.
            /// </summary>
            public bool Bought(PerkBuff buff)
            {
                int count = buff?.Levels?.Count ?? 0;
                return count > 0 && levels.GetBuffLevel(buff) >= count;
            }

            /// <summary>
            /// Spends a point on the buff's next level; false when it cannot be afforded.
            /// </summary>
            public bool Buy(PerkBuff buff)
            {
                if (!CanAfford(buff))
                {
                    return false;
                }
                Available--;
                levels.SetBuffLevel(buff, levels.GetBuffLevel(buff) + 1);
                return true;
            }
        }

        public readonly PointsData Data;

        public PerkPoints(PerkBuffLevelsHandler levels)
        {
            Data = new PointsData(levels);
        }
    }
}

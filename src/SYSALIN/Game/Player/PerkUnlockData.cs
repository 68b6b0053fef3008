using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The unlocks a player's perks grant; tells its listeners when the perk buffs change.
    /// </summary>
    public class PerkUnlockData : List<string>
    {
        public event Action BuffsUpdated;

        /// <summary>
        /// Replaces the unlocks with <paramref name="unlocks"/> and tells the listeners.
        /// </summary>
        public void SetBuffs(IEnumerable<string> unlocks)
        {
            Clear();
            AddRange(unlocks);
            BuffsUpdated?.Invoke();
        }
    }
}

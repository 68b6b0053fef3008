using System.Collections.Generic;
using Gameplay.Perks;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The devices a player carries, by the perks they give while active.
    /// </summary>
    public class DeviceInventory
    {
        public readonly HashSet<PerkType> ActivePerks = new HashSet<PerkType>();

        public bool HasActivePerk(PerkType perkType)
        {
            return ActivePerks.Contains(perkType);
        }
    }
}

using System.Collections.Generic;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// The player's progress in perks: which module each perk belongs to, to tell a player's
    /// role from the perks they hold.
    /// </summary>
    public class PlayerProgressManager
    {
        private static PlayerProgressManager _instance;

        public static PlayerProgressManager instance => _instance ??= new PlayerProgressManager();

        /// <summary>
        /// The module of each known perk, by catalog id.
        /// </summary>
        public readonly Dictionary<GUIDUnion, EModuleType> PerkModules = new Dictionary<GUIDUnion, EModuleType>();

        /// <summary>
        /// The first of the given perks (catalog id to level) that belongs to the module; null
        /// when none does.
        /// </summary>
        public GUIDUnion? ContainsPerkOfModule(EModuleType module, Dictionary<GUIDUnion, int> perks)
        {
            if (perks == null)
            {
                return null;
            }

            foreach (var perk in perks)
            {
                if (PerkModules.TryGetValue(perk.Key, out var perkModule) && perkModule == module)
                {
                    return perk.Key;
                }
            }

            return null;
        }
    }
}

/*
 * Wraps the next perk layer. Properties read through it with null-conditional access, and the
 * level and loadout-index setters change that layer first and then push the result through
 * CloudProfileWriter.
 */
using System.Collections.Generic;
using Gameplay.Perks;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Cloud {
    /// <summary>
    /// Provides functionality to sync a player's perk data with their cloud data.
    /// </summary>
    public class CloudPlayerPerkSync : ChainOfResponsibility<SYSALIN.Profile.IPlayerPerkData>, SYSALIN.Profile.IPlayerPerkData {
        public Dictionary<PerkBuff, int>    PerkBuffLevels    { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.PerkBuffLevels; } }
        /// <summary>
        /// Falls back to 0 when no successor is linked, since the int result can't be null.
        /// </summary>
        public int                          ActiveLoudoutIndex{ [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.ActiveLoudoutIndex ?? 0; } }
        public List<SYSALIN.Profile.PerkLoadout> Loadouts          { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.Loadouts; } }
        public List<SYSALIN.Profile.GlobalUpgradeDef> PerkLoadout => _successor?.PerkLoadout;
        public List<SYSALIN.Profile.GlobalUpgradeDef> ActiveGlobalUpgrades => _successor?.ActiveGlobalUpgrades;
        public List<SYSALIN.Profile.GlobalUpgradeDef> ActiveShipUpgrades => _successor?.ActiveShipUpgrades;

        /// <summary>
        /// Skipped silently when there is no successor, and unlike the other setters it writes
        /// nothing to the cloud.
        /// </summary>
        public void SetPerkLoadout(List<SYSALIN.Profile.GlobalUpgradeDef> perks) => _successor?.SetPerkLoadout(perks);

        /// <summary>
        /// Sets the level in the next layer and uploads the active perk loadout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPerkBuffLevel(PerkBuff perkBuff, int level) {
            _successor.SetPerkBuffLevel(perkBuff, level);
            // Both arguments are read back after the change. For example, raising a buff to 3
            // while loadout 1 is active writes loadout 1 with the whole level table, the 3
            // included.
            CloudProfileWriter.WritePerkLoadout(ActiveLoudoutIndex, PerkBuffLevels);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LevelUpPerkBuff(PerkBuff perkBuff) {
            _successor.LevelUpPerkBuff(perkBuff);
            CloudProfileWriter.WritePerkLoadout(ActiveLoudoutIndex, PerkBuffLevels);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveLoadoutIndex(int index) {
            _successor.SetActiveLoadoutIndex(index);
            // Writes the index as the successor now reports it, not the raw argument.
            CloudProfileWriter.WriteActivePerkLoadout(ActiveLoudoutIndex);
        }
    }
}

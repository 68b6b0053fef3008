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
        public Dictionary<PerkBuff, int>    PerkBuffLevels    { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        /// <summary>
        /// Selects which entry of Loadouts is active.
        /// </summary>
        public int                          ActiveLoudoutIndex{ [MethodImpl(MethodImplOptions.NoInlining)] get { return default; } }
        public List<SYSALIN.Profile.PerkLoadout> Loadouts          { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPerkBuffLevel(PerkBuff perkBuff, int level) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LevelUpPerkBuff(PerkBuff perkBuff) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveLoadoutIndex(int index) { }
    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PlatformAbstractionLayer;
using PlayFab;
using PlayFab.ClientModels;
using Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Cloud {
    /// <summary>
    /// Provides functionality to sync a player's block list with their cloud data.
    /// </summary>
    public class CloudBlockListSync : ChainOfResponsibility<SYSALIN.Profile.IPlayerBlockListData>, SYSALIN.Profile.IPlayerBlockListData {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddBlockUpdateListener(SYSALIN.Profile.BlockUpdateHandler onBlockUpdated) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveBlockUpdateListener(SYSALIN.Profile.BlockUpdateHandler onBlockUpdated) { }

        /// <summary>
        /// Blocks a player locally and on the cloud. Updates are sent out to any listeners after the operation is successful.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BlockPlayer(SYSALIN.Profile.BlockedPlayerEntry player) { }

        /// <summary>
        /// Unblocks a player locally and on the cloud. Updates are sent out to any listeners after the operation is successful.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UnblockPlayer(string playFabID, Platform platform, UserID platformID) { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> IsPlayerBlocked(string playFabID, Platform platform, UserID platformID) => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<SYSALIN.Profile.BlockedPlayerEntry> GetAllBlockedPlayers() => new List<SYSALIN.Profile.BlockedPlayerEntry>();

        /// <summary>
        /// Pushes the local block list to the cloud.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Upload() { }
    }
}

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
        public void AddBlockUpdateListener(SYSALIN.Profile.BlockUpdateHandler onBlockUpdated) => _successor.AddBlockUpdateListener(onBlockUpdated);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveBlockUpdateListener(SYSALIN.Profile.BlockUpdateHandler onBlockUpdated) => _successor.RemoveBlockUpdateListener(onBlockUpdated);

        /// <summary>
        /// Blocks a player locally and on the cloud. Updates are sent out to any listeners after the operation is successful.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BlockPlayer(SYSALIN.Profile.BlockedPlayerEntry player) {
            _successor.BlockPlayer(player);
            Upload();
        }

        /// <summary>
        /// Unblocks a player locally and on the cloud. Updates are sent out to any listeners after the operation is successful.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UnblockPlayer(string playFabID, Platform platform, UserID platformID) {
            await _successor.UnblockPlayer(playFabID, platform, platformID);
            Upload();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<bool> IsPlayerBlocked(string playFabID, Platform platform, UserID platformID) => _successor.IsPlayerBlocked(playFabID, platform, platformID);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<SYSALIN.Profile.BlockedPlayerEntry> GetAllBlockedPlayers() => _successor.GetAllBlockedPlayers();

        /// <summary>
        /// Pushes the local block list to the cloud.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Upload() {
            PlayFabResultHandler.PushDataRequest(CloudPlayerKeys.PlayerBlockList, JsonConvert.SerializeObject(GetAllBlockedPlayers()));
        }
    }
}

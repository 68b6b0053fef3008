/*
 * Block-list link in a chain of responsibility that talks to PALService. Unblocking sends a
 * BlockUser request, while the listener, blocking and query members do nothing or return fixed
 * answers.
 */
using SYSALIN.Profile;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PlatformAbstractionLayer;
using PlayFab.ClientModels;
using System.Runtime.CompilerServices;

namespace PlatformAbstractionLayer {
    /// <summary>
    /// Provides functionality to sync a player's block list with their platform PAL layer.
    /// </summary>
    public class PALBlockListSync : global::ChainOfResponsibility<IPlayerBlockListData>, IPlayerBlockListData {
        /// <summary>
        /// Handlers passed to add or remove are discarded, so subscribing never registers anything.
        /// </summary>
        public event BlockUpdateHandler _onBlockUpdated {
            [MethodImpl(MethodImplOptions.NoInlining)] add  { }
            [MethodImpl(MethodImplOptions.NoInlining)] remove  { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddBlockUpdateListener(BlockUpdateHandler onBlockUpdated) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveBlockUpdateListener(BlockUpdateHandler onBlockUpdated) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BlockPlayer(BlockedPlayerEntry player) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UnblockPlayer(string playFabID, Platform platform, UserID platformID) {
            // Chooses which id to send: a null or empty playFabID falls back to platformID, and
            // otherwise playFabID is wrapped in a new UserID. For example, a null playFabID sends
            // platformID.
            await PALService.SetBlock(new BlockUser(false, string.IsNullOrEmpty(playFabID) ? platformID : new UserID(playFabID)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<BlockedPlayerEntry> GetAllBlockedPlayers() => new List<BlockedPlayerEntry>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> IsPlayerBlocked(string playFabID, Platform platform, UserID platformID) => false;
    }
}

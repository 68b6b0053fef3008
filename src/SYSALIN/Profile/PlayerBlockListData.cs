/*
 * BlockedPlayerEntry is an immutable value for one blocked player; two entries are equal when the
 * PlayFab id, platform and platform user id match, whatever the display name or block time.
 * PlayerBlockListData keys entries by PlayFab id, and unblocking or checking a player also
 * requires the stored platform and platform id to match. Every block or unblock call raises the
 * update handler with the PlayFab id and the new blocked state, even when the list was left
 * unchanged.
 */
using PlatformAbstractionLayer;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace SYSALIN.Profile
{
    public struct BlockedPlayerEntry
    {
        /// <summary>
        /// Get-only auto-properties, assigned only by the constructor.
        /// </summary>
        public string PlayFabID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        public PlatformAbstractionLayer.Platform Platform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        public PlatformAbstractionLayer.UserID PlatformID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        public DateTime BlockTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlockedPlayerEntry(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID, string displayName, DateTime blockTime)
        {
            PlayFabID = playFabID;
            Platform = platform;
            PlatformID = platformID;
            DisplayName = displayName;
            BlockTime = blockTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Data of {PlayFabID}@{Platform}:{PlatformID}:(Name={DisplayName},BlockTime={BlockTime})";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Null or any other type is unequal; the cast below can then only succeed.
            if (obj is not BlockedPlayerEntry) return false;
            BlockedPlayerEntry other = (BlockedPlayerEntry)obj;
            return PlayFabID.Equals(other.PlayFabID) && Platform.Equals(other.Platform) && PlatformID.Equals(other.PlatformID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Combines the same three fields that Equals compares, so equal entries hash alike,
            // and a null PlayFab id adds 0. With every field hash at 0 the steps give 23 * 37 =
            // 851, then 31487, then 1165019.
            int hash = 23;
            hash = hash * 37 + (PlayFabID != null ? PlayFabID.GetHashCode() : 0);
            hash = hash * 37 + Platform.GetHashCode();
            hash = hash * 37 + EqualityComparer<PlatformAbstractionLayer.UserID>.Default.GetHashCode(PlatformID);
            return hash;
        }

    }

    public partial class PlayerBlockListData : IPlayerBlockListData
    {
        public IDictionary<string, BlockedPlayerEntry> _blockedPlayers = new Dictionary<string, BlockedPlayerEntry>();

        private BlockUpdateHandler onPlayerBlockUpdate;

        public event BlockUpdateHandler _onPlayerBlockUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add => onPlayerBlockUpdate += value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove => onPlayerBlockUpdate -= value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddBlockUpdateListener(BlockUpdateHandler onBlockUpdated)
        {
            _onPlayerBlockUpdate += onBlockUpdated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveBlockUpdateListener(BlockUpdateHandler onBlockUpdated)
        {
            _onPlayerBlockUpdate -= onBlockUpdated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BlockPlayer(BlockedPlayerEntry player)
        {
            // A second block for the same PlayFab id keeps the existing entry, discards the new
            // name and time, and only logs; listeners are still told the player is blocked.
            if (!_blockedPlayers.TryAdd(player.PlayFabID, player))
            {
                UnityEngine.Debug.LogWarning($"Error: While attempting to block {player.ToString()}, there was already an entry for the player!");
            }
            onPlayerBlockUpdate?.Invoke(player.PlayFabID, true);
        }

        /// <summary>
        /// The body has no await, so it runs to completion synchronously and the returned task is
        /// already finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UnblockPlayer(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID)
        {
            BlockedPlayerEntry player;
            // An entry under the id with a different platform or platform id counts as missing and
            // stays in the list. The entry built in the else branch, with an empty name and
            // DateTime.MinValue, only supplies the log text and the id for the event.
            if (_blockedPlayers.TryGetValue(playFabID, out player) && player.Platform == platform && player.PlatformID.Equals(platformID))
            {
                _blockedPlayers.Remove(playFabID);
            }
            else
            {
                player = new(playFabID, platform, platformID, "", DateTime.MinValue);
                UnityEngine.Debug.LogWarning($"Error: While attempting to unblock {player.ToString()}, no player entry existed!");
            }
            onPlayerBlockUpdate?.Invoke(player.PlayFabID, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> IsPlayerBlocked(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID)
        {
            BlockedPlayerEntry player;
            if (_blockedPlayers.TryGetValue(playFabID, out player))
            {
                // An entry under the id but for another platform or platform user gives false.
                return player.Platform.Equals(platform) && player.PlatformID.Equals(platformID);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<BlockedPlayerEntry> GetAllBlockedPlayers()
        {
            // A copy: later blocks or unblocks don't change the returned list.
            return new List<BlockedPlayerEntry>(_blockedPlayers.Values);
        }
    }
}

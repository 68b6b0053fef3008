/*
 * The contract for a player's block list. Listeners register for updates that carry a PlayFab id
 * and whether that player is now blocked, and players can be blocked, unblocked, checked by
 * PlayFab and platform id, and listed.
 */
using System.Collections.Generic;
using Client.Ship.Actor;
using SYSALIN.Ship;
using ResourceAssets;
using UnityEngine;
using SYSALIN.Profile;

namespace SYSALIN.Profile
{
	public delegate void BlockUpdateHandler(string playFabID, bool blocked);

	public interface IPlayerBlockListData
	{
		// Event for block list updates
		void AddBlockUpdateListener(BlockUpdateHandler onBlockUpdated);
		void RemoveBlockUpdateListener(BlockUpdateHandler onBlockUpdated);

		/// <summary>
		/// Blocking returns at once, while unblocking and the blocked check return tasks.
		/// </summary>
		void BlockPlayer(BlockedPlayerEntry player);
		System.Threading.Tasks.Task UnblockPlayer(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID);
		System.Threading.Tasks.Task<bool> IsPlayerBlocked(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID);

		IReadOnlyList<BlockedPlayerEntry> GetAllBlockedPlayers();

		/// <summary>
		/// The blocked players, as GetAllBlockedPlayers gives them.
		/// </summary>
		IReadOnlyList<BlockedPlayerEntry> Items => GetAllBlockedPlayers();
	}
}

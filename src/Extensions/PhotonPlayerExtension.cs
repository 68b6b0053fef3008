/*
 * Decides which name to show for another player or a room host: the real nickname or the
 * placeholder key idPlaceholder.accountBlocked. The checks run asynchronously through callbacks.
 * Every failure, missing privilege or block resolves to the placeholder.
 */
namespace Extensions
{
	using System;
	using System.Runtime.CompilerServices;
	using Photon.Realtime;
	using UnityEngine;
	using SYSALIN.Ship;

	public static class PhotonPlayerExtension
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetValidNickname(this Player player, Action<string> callback, bool knownIsBlocked = false,
			bool knownIsUnblocked = false)
		{
			player.GetUgcPrivilege(ugcTask =>
			{
				// Checks run in this order: a failed or cancelled privilege lookup, then no UGC
				// privilege, then the caller's known-blocked flag, then known-unblocked. The
				// blocked list is queried only when neither flag is set. With both flags true,
				// blocked wins.
				if (ugcTask.IsFaulted || ugcTask.IsCanceled)
				{
					Debug.LogError($"Failed to load UGC-Privilege for {player.NickName}, show placeholder...");
					callback("idPlaceholder.accountBlocked");
					return;
				}

				if (ugcTask.Result == false)
				{
					Debug.Log($"Player: {player.NickName} doesn't have UGC-Privilege, show placeholder...");
					callback("idPlaceholder.accountBlocked");
					return;
				}

				if(knownIsBlocked == true)
				{
					Debug.Log($"Player: {player.NickName} had UGC-Privilege but is blocked, show placeholder...");
					callback("idPlaceholder.accountBlocked");
					return;
				}
				
				if (knownIsUnblocked == true)
				{
					Debug.Log($"Player: {player.NickName} had UGC-Privilege but is unblocked, show nickname...");
					callback(player.NickName);
					return;
				}

				BlockedUserPreference.instance.IsBlockedStrict(player.UserId, blockTask =>
				{
					// A failed or cancelled blocked-list lookup also shows the placeholder rather
					// than the nickname.
					if (blockTask.IsFaulted || blockTask.IsCanceled)
					{
						Debug.Log($"Failed to load blocked-list for {player.NickName}, show placeholder...");
						callback("idPlaceholder.accountBlocked");
						return;
					}
					
					if (blockTask.Result)
					{
						Debug.Log($"Player: {player.NickName} has UGC-Privilege but is blocked, show placeholder...");
						callback("idPlaceholder.accountBlocked");
					}
					else
					{
						Debug.Log($"Player: {player.NickName} has UGC-Privilege but is unblocked, show nickname...");
						callback(player.NickName);
					}
				});
			});
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetValidHostNickname(this RoomInfo roomInfo, bool isBlocked, bool hasUGCPrivilege)
		{
			Debug.Log($"Got {hasUGCPrivilege} for player {roomInfo.GetSafeHostNickname()}");
			// Synchronous variant where the caller supplies both facts. The nickname appears only
			// with privilege and no block, and the log line reports the privilege flag.
			return hasUGCPrivilege 
				? (isBlocked ? "idPlaceholder.accountBlocked" : roomInfo.GetSafeHostNickname()) 
				: "idPlaceholder.accountBlocked";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetValidHostNickname(this MatchmakingRoom roomInfo, bool isBlocked, Action<string> callback)
		{
			// The room's own host-blocked property short-circuits before any privilege lookup. A
			// value that is not a bool becomes null through the as-cast and does not count as
			// blocked.
			if ((roomInfo.RoomOptions.CustomRoomProperties[GameConstants.CustomRoomPropertyKeys.IsHostBlocked] as bool?) == true)
			{
				callback("idPlaceholder.accountBlocked");
				return;
			}
			
			StateMachine.singleton.MatchmakingContext.GetUgcPrivilege(roomInfo.HostUser.Guid, ugcTask =>
			{
				if(ugcTask.IsFaulted || ugcTask.IsCanceled || ugcTask.Result == false)
				{
					callback("idPlaceholder.accountBlocked");
					return;
				}
				if (isBlocked == true)
				{
					callback("idPlaceholder.accountBlocked");
				}
				else
				{
					callback(roomInfo.GetSafeHostNickname());
				}
			});
		}
	}
}

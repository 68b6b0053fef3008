/*
 * Photon helpers that pack up to eight flags into one byte, order the player list with the master
 * client first, and find a player by PlayFab ID. They also decide whether a room host or player is
 * blocked, first against the profile's block list and then through the platform layer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PlayFab;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Utils {
	public static class PhotonUtil {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte PackBoolValues(params bool[] values) {
			byte packed = 0;
			for (int i = 0; i < values.Length; i++) {
				byte bit = values[i] ? (byte)1 : (byte)0;
				// Bit i holds values[i]; e.g. (true, false, true) gives 0b101 = 5. A ninth value
				// or later is shifted past bit 7 and lost in the byte cast.
				packed |= (byte)(bit << i);
			}
			return packed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool[] UnpackBoolValues(byte packedByte) {
			// Always returns eight entries, so flags that were not packed come back false.
			var count = 8;
			bool[] values = new bool[count];
			for (int i = 0; i < count; i++) {
				values[i] = ((packedByte >> i) & 1) == 1;
			}
			return values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<Player> GetPlayers() {
			var players = new List<Player>();
			var masterClient = PhotonNetwork.MasterClient;
			foreach (var player in PhotonNetwork.PlayerList) {
				players.Add(player);
				// The master client is moved from where it was added to index 0; the others keep
				// their PlayerList order.
				if (player != masterClient) continue;
				players.RemoveAt(players.Count - 1);
				players.Insert(0, masterClient);
			}
			return players;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task<bool> IsHostBlocked(RoomInfo info) {
			// A host found on the local block list is blocked without asking the platform.
			var hostID = info.CustomProperties[CloneStarConstants.RP_HOST_PLAYFAB_ID];
			if (hostID is string blockedID && SYSALIN.Profile.PlayerProfile.Instance != null &&
			    SYSALIN.Profile.PlayerProfile.BlockList.GetAllBlockedPlayers().Any(entry => entry.PlayFabID == blockedID))
				return Task.FromResult(true);
			return IsPlayerBlocked(hostID, info.CustomProperties[CloneStarConstants.RP_HOST_PLATFORM_NAME], info.CustomProperties[CloneStarConstants.RP_HOST_PLATFORM_ID]);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task<bool> IsPlayerBlocked(Player player) {
			// The local player is never reported as blocked.
			if (player.IsLocal)
				return Task.FromResult(false);
			
			// A player on the profile's own block list is blocked whatever the platform says.
			if (player.CustomProperties[ClientNetwork.PlayFabProperty] is string blockedID && SYSALIN.Profile.PlayerProfile.Instance != null &&
			    SYSALIN.Profile.PlayerProfile.BlockList.GetAllBlockedPlayers().Any(entry => entry.PlayFabID == blockedID))
				return Task.FromResult(true);

			var me = PhotonNetwork.LocalPlayer;
			return IsPlayerBlocked(player.CustomProperties[ClientNetwork.PlayFabProperty], me.CustomProperties[ClientNetwork.PlayFabProperty], player.CustomProperties[ClientNetwork.PlatformProperty]);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Task<bool> IsPlayerBlocked(object rawPlayFabID, object rawPlatform, object rawPlatformID) {
			// Ensure we're not a ProtoClone
			if (PlayFabClientAPI.IsClientLoggedIn() && PlatformMC.Active && rawPlayFabID is string playFabID &&
			    rawPlatform is string vendor && rawPlatformID is string platformID) {
				var PAL = PlatformMC.PAL;

				// Ensure Platform is available
				if (PAL != null) {
					return PAL.IsUserBlocked(playFabID, vendor, platformID);
				} else {
					Debug.LogError("This shouldn't happen!");
				}
			} else {
				// Not logged in or no platform available: treat the player as blocked
				return Task.FromResult(true);
			}
			// Reached only when the platform layer is missing, which counts as not blocked.
			return Task.FromResult(false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Player GetPhotonPlayerFromPlayFabID(string playFabID) {
			foreach (var player in PhotonNetwork.PlayerList) {
				// Returns the first player in PlayerList whose PlayFab ID matches, or null when
				// none does.
				if (BlockList.GetPlayerPlayFabID(player) == playFabID) {
					return player;
				}
			}
			return null;
		}
	}
}

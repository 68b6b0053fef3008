using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace UI.Matchmaking
{
    public static partial class MatchmakingManager
    {
        /// <summary>
        /// The PlayerPrefs key under which the chosen region is kept (as the region dropdown keeps it).
        /// </summary>
        public const string REGION_PREFERENCE_KEY = "RegionPreferenceOverride";

        /// <summary>
        /// The region the player chose and is (or will be) connected to; empty until one is chosen.
        /// </summary>
        public static string PendingRegion { get; private set; } = string.Empty;

        /// <summary>
        /// The listed rooms by room id, as ListMatches last built them.
        /// </summary>
        public static Dictionary<string, MatchmakingRoom> CurrentMatches { get; } = new Dictionary<string, MatchmakingRoom>();

        /// <summary>
        /// Chooses the region for the next connection without reconnecting now.
        /// </summary>
        public static void SetRegion(string region)
        {
            PendingRegion = region ?? string.Empty;
            if (PendingRegion != string.Empty)
            {
                PlayerPrefs.SetString(REGION_PREFERENCE_KEY, PendingRegion);
                PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = PendingRegion;
            }
        }

        /// <summary>
        /// Chooses the region and reconnects to it when the client is somewhere else.
        /// </summary>
        public static void SwitchRegion(string region)
        {
            SetRegion(region);
            if (PendingRegion == string.Empty || PhotonNetwork.CloudRegion == PendingRegion)
            {
                return;
            }

            PNetwork.Disconnect();
            PhotonNetwork.ConnectToRegion(PendingRegion);
        }

        /// <summary>
        /// Rebuilds CurrentMatches from the rooms the lobby lists, then asks for a fresh list.
        /// </summary>
        public static void ListMatches()
        {
            CurrentMatches.Clear();
            foreach (OpponentRoomInfo info in MatchMaker.matchmakingRooms)
            {
                if (info == null || string.IsNullOrEmpty(info.RoomUid))
                {
                    continue;
                }

                CurrentMatches[info.RoomUid] = new MatchmakingRoom(info.RoomUid)
                {
                    RoomName = info.RoomUid,
                    CurrentPlayers = (int)info.Players,
                    MaxPlayers = (int)info.MaxPlayers,
                    IsPrivate = info.JoinType == JoinType.FriendsOnly,
                    HighestRank = info.HighestRank,
                    LowestRank = info.LowestRank,
                    SystemUid = info.SystemUid,
                    ServerRegion = info.ServerRegionCode,
                };
            }

            MatchMaker.RequestListOfRooms();
        }

        /// <summary>
        /// Joins any open room.
        /// </summary>
        public static void QuickJoinMatch()
        {
            MatchMaker.QuickJoin();
        }
    }

    /// <summary>
    /// Region codes as the room data writes them.
    /// </summary>
    public static class FusionRegionExtensions
    {
        /// <summary>
        /// The region code in the form the network uses: trimmed and lower-case; empty for none.
        /// </summary>
        public static string Parse(string shortCode)
        {
            return string.IsNullOrWhiteSpace(shortCode) ? string.Empty : shortCode.Trim().ToLowerInvariant();
        }
    }
}

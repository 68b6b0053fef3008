using System.Collections.Generic;
using SYSALIN.Profile;
using ToolClasses;

namespace SYSALIN.Client
{
    /// <summary>
    /// Holds the profiles of the players in the room, as the network hands them over, for what the
    /// game reads of each player (such as the rank a result starts from).
    /// </summary>
    public class PlayerProfileManager : Singleton<PlayerProfileManager>
    {
        public readonly PlayerProfilesNetWrapper ProfilesNetWrapper = new PlayerProfilesNetWrapper();
    }

    /// <summary>
    /// The profile data of each player in the room: the local player's is the loaded profile,
    /// the others' are set as their data arrives.
    /// </summary>
    public class PlayerProfilesNetWrapper
    {
        /// <summary>
        /// One player's profile as the room knows it.
        /// </summary>
        public class NetProfile
        {
            public readonly IPlayerProfileData Data;

            public NetProfile(IPlayerProfileData data)
            {
                Data = data;
            }

            public int CurrentRank => Data.Rank;
        }

        readonly Dictionary<int, NetProfile> profiles = new Dictionary<int, NetProfile>();

        public void SetProfile(Photon.Realtime.Player player, IPlayerProfileData data)
        {
            profiles[player.ActorNumber] = new NetProfile(data);
        }

        public void RemoveProfile(Photon.Realtime.Player player)
        {
            profiles.Remove(player.ActorNumber);
        }

        /// <summary>
        /// The player's profile; null when none has arrived (for the local player: none is loaded).
        /// </summary>
        public NetProfile GetProfile(Photon.Realtime.Player player)
        {
            if (profiles.TryGetValue(player.ActorNumber, out var profile))
            {
                return profile;
            }

            if (player.IsLocal && PlayerProfile.IsInitalized && PlayerProfile.Instance != null)
            {
                return new NetProfile(PlayerProfile.PlayerData);
            }

            return null;
        }
    }
}

using System.Collections.Generic;

namespace SYSALIN.Profile
{
    public static partial class Profile
    {
        private static readonly Dictionary<int, ProfileStats> _profiles = new Dictionary<int, ProfileStats>();

        /// <summary>
        /// The local player's build statistics and experience.
        /// </summary>
        public static ProfileStats Local { get; } = new ProfileStats();

        /// <summary>
        /// The statistics kept for the player with the actor number: the local player's own for the
        /// local actor, a profile made on first use for another player (a guest's).
        /// </summary>
        public static ProfileStats GetProfileOrGuest(int playerId)
        {
            if (playerId == SYSALIN.Network.CachedNetworking.LocalPlayerId)
            {
                return Local;
            }

            if (!_profiles.TryGetValue(playerId, out ProfileStats profile))
            {
                profile = new ProfileStats();
                _profiles[playerId] = profile;
            }

            return profile;
        }
    }
}

using SYSALIN.Profile;

namespace UI.Matchmaking
{
    /// <summary>
    /// What the matchmaking screens ask of the player's session.
    /// </summary>
    public static partial class MatchmakingManager
    {
        /// <summary>
        /// Takes the player off the local profile's block list; nothing happens without a profile.
        /// </summary>
        public static void UnblockPlayer(string playFabID, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID)
        {
            PlayerProfile.Instance?.PlayerBlockList?.UnblockPlayer(playFabID, platform, platformID);
        }
    }
}

namespace Gameplay
{
    public partial class CGPlayer
    {
        /// <summary>
        /// The local player's rank as the loaded profile gives it; 0 without a profile.
        /// </summary>
        public int TotalRank => SYSALIN.Profile.PlayerProfile.Instance?.Profile?.Rank ?? 0;

        /// <summary>
        /// Whether the player may see and join every listed room (such as a tester's); off unless
        /// granted.
        /// </summary>
        public bool HasPermissionToJoinRooms { get; set; }
    }
}

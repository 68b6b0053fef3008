using SYSALIN.Profile;

namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        /// <summary>
        /// The profile of the player signed in on this client; null before one is loaded.
        /// </summary>
        public static PlayerProfileData GetActivePlayerProfile()
        {
            return PlayerProfile.Instance?.Profile as PlayerProfileData;
        }
    }
}

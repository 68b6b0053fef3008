using SYSALIN.Profile;

namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        /// <summary>
        /// The profile of the player signed in on this client (under its sync layers); null before
        /// one is loaded.
        /// </summary>
        public static PlayerProfileData GetActivePlayerProfile()
        {
            var data = PlayerProfile.Instance?.Profile;
            while (data is ChainOfResponsibility<IPlayerProfileData> layer)
            {
                data = layer._successor;
            }
            return data as PlayerProfileData;
        }
    }
}

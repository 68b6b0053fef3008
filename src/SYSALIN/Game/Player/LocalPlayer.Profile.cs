using SYSALIN.Profile;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The local profile's player data; null until a profile is loaded.
        /// </summary>
        public IPlayerProfileData Profile => PlayerProfile.Instance?.Profile;
    }
}

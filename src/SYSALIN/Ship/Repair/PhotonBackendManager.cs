using SYSALIN.Profile;

namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// The profile of the local player as the online backend holds it.
    /// </summary>
    public static class PhotonBackendManager
    {
        /// <summary>
        /// The profile in use, or null before one is loaded.
        /// </summary>
        public static IPlayerProfile PlayerProfile => SYSALIN.Profile.PlayerProfile.Instance;
    }
}

using SYSALIN.Cloud;

namespace SYSALIN.Profile
{
    /// <summary>
    /// What is done with the player's loadout as a whole.
    /// </summary>
    public static class LoadoutFunctions
    {
        /// <summary>
        /// Writes the loaded profile's current loadout to the cloud; nothing without a profile.
        /// </summary>
        public static void SaveCurrentLoadout()
        {
            if (PlayerProfile.instance != null && PlayerProfile.instance.PlayerLoadout != null)
            {
                CloudProfileWriter.WritePlayerLoadout(PlayerProfile.instance.PlayerLoadout);
            }
        }
    }
}

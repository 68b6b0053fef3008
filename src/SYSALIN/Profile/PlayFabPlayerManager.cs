namespace SYSALIN.Profile
{
    /// <summary>
    /// Holds the signed-in player's profile. Login signs the player in and loads the profile from the
    /// saved data (again when asked to reload); Logout signs out and lets go of the profile.
    /// </summary>
    public static class PlayFabPlayerManager
    {
        public static event System.Action<PlayerProfile> OnLoggedIn;
        public static event System.Action OnLoggedOut;

        public static bool IsLoggedIn { get; private set; }

        public static PlayerProfile PlayerProfile => PlayerProfile.instance;

        public static void Login(bool reloadProfile)
        {
            if (reloadProfile || PlayerProfile.instance == null)
            {
                PlayerProfile.instance = new LocalPlayerProfile();
            }
            IsLoggedIn = true;
            OnLoggedIn?.Invoke(PlayerProfile.instance);
        }

        public static void Logout()
        {
            if (!IsLoggedIn && PlayerProfile.instance == null)
            {
                return;
            }
            IsLoggedIn = false;
            PlayerProfile.instance = null;
            OnLoggedOut?.Invoke();
        }
    }

    /// <summary>
    /// The saved progress toward achievements not yet completed; PurgeTrackerData blanks it so that
    /// tracking starts again from nothing.
    /// </summary>
    public static class AchievementTracker
    {
        public const string TrackerDataKey = "_SAVE_achievementTracker";

        public static void PurgeTrackerData()
        {
            UnityEngine.PlayerPrefs.SetString(TrackerDataKey, "");
            UnityEngine.PlayerPrefs.Save();
        }
    }
}

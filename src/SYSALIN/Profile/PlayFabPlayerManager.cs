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
            GameSettings.LoggedInPlayer ??= new LoggedInPlayer();
            OnLoggedIn?.Invoke(PlayerProfile.instance);
            SignInToPlayFab(PlayerProfile.instance);
        }

        /// <summary>
        /// Signs the profile in to PlayFab, keeps its PlayFab id, and shows the room who the local
        /// player is: the nickname, the PlayFab id and platform, and the loadout; then the cloud
        /// profile of the account is loaded and takes over.
        /// </summary>
        static async void SignInToPlayFab(PlayerProfile profile)
        {
            try
            {
                await PlayFabAuthenticationService.LogInPlayFab();
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogWarning($"[{nameof(PlayFabPlayerManager)}] PlayFab sign-in failed: {e.Message}");
                return;
            }

            profile.localProfile.playFabID = PlayFabAuthenticationService.cachedResult.PlayFabId;
            var local = Photon.Pun.PhotonNetwork.LocalPlayer;
            local.NickName = PlayerProfile.UserAccountNickName();
            local.SetCustomProperties(new ExitGames.Client.Photon.Hashtable
            {
                { SYSALIN.Utils.ClientNetwork.PlayFabProperty, profile.localProfile.playFabID },
                { SYSALIN.Utils.ClientNetwork.PlatformProperty, profile.localProfile.Platform.ToString() }
            });
            profile.PlayerLoadout.CopyToCustomProperties(profile.PlayerLoadout);

            // Signed in, the player plays on the profile the cloud holds for the account.
            var cloud = new SYSALIN.Cloud.CloudLocalProfile();
            cloud.localProfile.playFabID = profile.localProfile.playFabID;
            cloud.localProfile.Platform = profile.localProfile.Platform;
            cloud.LoadCloudProfile();
        }

        public static void Logout()
        {
            if (!IsLoggedIn && PlayerProfile.instance == null)
            {
                return;
            }
            IsLoggedIn = false;
            PlayerProfile.instance = null;
            GameSettings.LoggedInPlayer = null;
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

using System.Threading.Tasks;
using SYSALIN.Profile;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// Saves the player's profile to the cloud and loads it back.
    /// </summary>
    public static class CloudSaveManager
    {
        public static void SavePlayerProfile(PlayerProfile profile)
        {
            if (profile != null)
            {
                CloudProfileWriter.WriteProfile(profile);
            }
        }

        public static Task<PlayerData> LoadPlayerProfile()
        {
            return CloudProfileReader.GetProfile();
        }
    }

    /// <summary>
    /// Holds the profile the game runs with; setting it makes it the loaded profile.
    /// </summary>
    public class ProfileHandler
    {
        public static readonly ProfileHandler Instance = new ProfileHandler();

        public PlayerProfile Profile { get; private set; }

        public void SetProfilePointer(PlayerProfile profile)
        {
            Profile = profile;
            PlayerProfile.instance = profile;
        }
    }

    /// <summary>
    /// The local player's team.
    /// </summary>
    public static class TeamManager
    {
        public static int Team { get; private set; }

        public static void SetTeam(int team)
        {
            Team = team;
        }
    }

    /// <summary>
    /// Rich-text colouring of log lines.
    /// </summary>
    public static class ColorUtility
    {
        /// <summary>
        /// The colour of the cloud profile's log lines.
        /// </summary>
        public static readonly UnityEngine.Color ProfileColor = new UnityEngine.Color(0.4f, 0.8f, 1f);

        public static string ColoredText(string text, UnityEngine.Color color)
        {
            int r = (int)(UnityEngine.Mathf.Clamp01(color.r) * 255f);
            int g = (int)(UnityEngine.Mathf.Clamp01(color.g) * 255f);
            int b = (int)(UnityEngine.Mathf.Clamp01(color.b) * 255f);
            return $"<color=#{r:X2}{g:X2}{b:X2}>{text}</color>";
        }
    }
}

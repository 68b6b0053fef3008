using UnityEngine;

public static partial class CGPlayerPrefs
{
    public partial class UserPrefs
    {
        /// <summary>
        /// What the player has seen and accepted, kept between runs (see Save.PlayerPreferences).
        /// </summary>
        public readonly PersistentPrefs Persistent = PersistentPrefs.Load();
    }

    /// <summary>
    /// The versions of the cinematic, the user agreement and its popup that the player has seen.
    /// </summary>
    public class PersistentPrefs
    {
        private const string Prefix = "CGPlayerPrefs.Persistent.";

        /// <summary>
        /// The Changelog.rawVersion at which the intro cinematic was last seen.
        /// </summary>
        public float hasSeenCinematic;

        /// <summary>
        /// The Changelog.rawVersion of the user agreement last accepted.
        /// </summary>
        public float lastAcceptedUserAgreement;

        /// <summary>
        /// The version at which the user agreement popup was last shown.
        /// </summary>
        public int hasShownEutaPopup;

        public static PersistentPrefs Load()
        {
            return new PersistentPrefs
            {
                hasSeenCinematic = PlayerPrefs.GetFloat(Prefix + nameof(hasSeenCinematic), 0f),
                lastAcceptedUserAgreement = PlayerPrefs.GetFloat(Prefix + nameof(lastAcceptedUserAgreement), 0f),
                hasShownEutaPopup = PlayerPrefs.GetInt(Prefix + nameof(hasShownEutaPopup), 0),
            };
        }

        public void Store()
        {
            PlayerPrefs.SetFloat(Prefix + nameof(hasSeenCinematic), hasSeenCinematic);
            PlayerPrefs.SetFloat(Prefix + nameof(lastAcceptedUserAgreement), lastAcceptedUserAgreement);
            PlayerPrefs.SetInt(Prefix + nameof(hasShownEutaPopup), hasShownEutaPopup);
        }
    }
}

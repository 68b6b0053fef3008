using System;
using System.Threading.Tasks;
using UnityEngine;
using UserID = global::PlatformAbstractionLayer.UserID;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// The cloud code's view of the platform layer: whether the player is logged in on their
    /// platform, and the platform id they sign in to the cloud with.
    /// </summary>
    public static class PlatformAbstractionLayer
    {
        public static bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Proof of the player's identity on their platform.
        /// </summary>
        public static class PALAuthenticate
        {
            public const string LOCAL_ID_KEY = "PAL_LocalUserID";

            /// <summary>
            /// The player's platform id; without a platform this machine's own id, made once and
            /// kept in the player prefs. The player counts as logged in once it is valid.
            /// </summary>
            public static Task<UserID> EnsureValidIdAsync()
            {
                string id = PlayerPrefs.GetString(LOCAL_ID_KEY, string.Empty);
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString(LOCAL_ID_KEY, id);
                    PlayerPrefs.Save();
                }

                var userId = new UserID(id);
                IsLoggedIn = userId.IsValid();
                return Task.FromResult(userId);
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Item art looked up by owner: the mod logo each user has chosen, as registered when their
    /// profile loads.
    /// </summary>
    public static class ItemRef
    {
        private static readonly Dictionary<string, Sprite> ModLogos = new Dictionary<string, Sprite>();

        public static void RegisterModLogo(object userId, Sprite logo)
        {
            if (userId != null)
            {
                ModLogos[userId.ToString()] = logo;
            }
        }

        /// <summary>
        /// The mod logo of the user; none when the user has not registered one.
        /// </summary>
        public static Sprite GetModLogoFromLocalUserId(object userId)
        {
            return userId != null && ModLogos.TryGetValue(userId.ToString(), out Sprite logo) ? logo : null;
        }
    }
}

using System;
using Photon.Realtime;

namespace SYSALIN.Network
{
    /// <summary>
    /// Reading a player's custom property as a given type.
    /// </summary>
    public static class PlayerCustomPropertiesExtensions
    {
        /// <summary>
        /// The player's custom property under the key, converted to T; default when it is not set.
        /// </summary>
        public static T GetCustomProperties<T>(this Player player, string key)
        {
            if (player?.CustomProperties == null || !player.CustomProperties.TryGetValue(key, out object value) || value == null)
            {
                return default;
            }
            if (value is T typed)
            {
                return typed;
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}

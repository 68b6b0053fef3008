using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// The kind of avatar this client plays as on the network.
    /// </summary>
    public static class PlayerNetAvatar
    {
        /// <summary>
        /// The type of this client's avatar; null before it has one.
        /// </summary>
        public static Type AvatarType { get; set; }

        /// <summary>
        /// Whether this client's avatar is of the type, or derives from it.
        /// </summary>
        public static bool IsMyAvatarType(Type type)
        {
            return type != null && AvatarType != null && type.IsAssignableFrom(AvatarType);
        }
    }
}

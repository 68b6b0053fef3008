namespace SYSALIN.Ship
{
    public static partial class GameConstants
    {
        /// <summary>
        /// The keys of the custom room properties that a listed room carries.
        /// </summary>
        public static class CustomRoomPropertyKeys
        {
            /// <summary>
            /// True when the host is on the local player's block list.
            /// </summary>
            public const string IsHostBlocked = "IsHostBlocked";

            /// <summary>
            /// The host's nickname.
            /// </summary>
            public const string HostNickname = "HostNickname";
        }
    }
}

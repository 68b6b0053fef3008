namespace SYSALIN.Utils
{
    /// <summary>
    /// The client's network constants: its own Photon event codes (after ObjectRegistry's view-id
    /// and parenting events) and the player property keys it publishes.
    /// </summary>
    public static class ClientNetwork
    {
        /// <summary>
        /// Raised with a view id: every client unregisters and destroys that object.
        /// </summary>
        public const byte UNREGISTER_EVENT = 2;

        /// <summary>
        /// Player custom property holding the player's PlayFab id.
        /// </summary>
        public const string PlayFabProperty = "PlayFabId";

        /// <summary>
        /// Player custom property holding the player's platform.
        /// </summary>
        public const string PlatformProperty = "Platform";
    }
}

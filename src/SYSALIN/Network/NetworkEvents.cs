namespace SYSALIN.Network
{
    /// <summary>
    /// Names of the local player's network life events on the message hub.
    /// </summary>
    public static partial class NetworkEvents
    {
        public const string LocalRespawnCharacterEvent = "NetworkEvents.LocalRespawnCharacter";
        public const string LocalPlayerSpawnSequenceStartEvent = "NetworkEvents.LocalPlayerSpawnSequenceStart";
        public const string LocalPlayerSpawnSequenceCompleteEvent = "NetworkEvents.LocalPlayerSpawnSequenceComplete";
    }
}

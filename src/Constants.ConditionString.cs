public static partial class Constants
{
    /// <summary>
    /// The names of the conditions a player's state is checked against.
    /// </summary>
    public static class ConditionString
    {
        /// <summary>
        /// Each value equals its constant's name without the k prefix. These are compile-time
        /// constants, so their strings are copied into every assembly that uses them, and a changed
        /// value reaches those callers only once they are rebuilt.
        /// </summary>
        public const string kPlayerIsDead = "PlayerIsDead";
        public const string kPlayerIsInGameMenu = "PlayerIsInGameMenu";
        public const string kPlayerIsUsingOrderWheel = "PlayerIsUsingOrderWheel";
        public const string kPlayerIsSeated = "PlayerIsSeated";
        public const string kPlayerIsInFreeLook = "PlayerIsInFreeLook";
        public const string kPlayerIsInSeatedThrusterBoost = "PlayerIsInSeatedThrusterBoost";
        public const string kPlayerIsInCloneTube = "PlayerIsInCloneTube";
        public const string kPlayerIsUsingTerminal = "PlayerIsUsingTerminal";
        public const string kPlayerIsTeleporting = "PlayerIsTeleporting";
        public const string kPlayerOxygenMaskIsOn = "PlayerOxygenMaskIsOn";
        public const string kPlayerJetpackIsOn = "PlayerJetpackIsOn";
        public const string kPlayerIsInSpace = "PlayerIsInSpace";
        public const string kPlayerInCarAndMobZone = "PlayerInCarAndMobZone";
        public const string kPlayerCarryingObject = "PlayerCarryingObject";
        public const string kPlayerIsRunning = "PlayerIsRunning";
        public const string kPlayerIsInactive = "PlayerIsInactive";
        public const string kPlayerIsUsingPing = "PlayerIsUsingPing";
    }
}

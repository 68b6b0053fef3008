/*
 * Holds the string names of character states as compile-time constants, so every user shares one
 * spelling instead of retyping literals. Being const, each value is copied into calling code when
 * it compiles, so changing a string means rebuilding every assembly that uses it.
 */
namespace SYSALIN.Client.Player
{
    public static class CharacterState
    {
        public const string DEAD = "Dead";
        public const string IN_GAME_MENU = "InGameMenu";
        public const string TEXT_CHATTING = "TextChatting";
        public const string SEATED = "Seated";
        public const string SEATED_FREE_LOOK = "SeatedFreeLook";
        /// <summary>
        /// Some names differ from their strings: this one holds ThrusterBooster, SHIP_THIRD_PERSON
        /// holds HelmThirdPerson, and RUNNING holds Run.
        /// </summary>
        public const string SEATED_THRUSTERBOOST = "ThrusterBooster";
        public const string SHIP_THIRD_PERSON = "HelmThirdPerson";
        public const string IN_CLONETUBE = "InCloneTube";
        public const string USING_TERMINAL = "UsingTerminal";
        public const string TELEPORTING = "Teleporting";
        public const string OXYGEN_MASK_ON = "OxygenMaskOn";
        public const string JETPACK_ON = "JetpackOn";
        public const string IN_SPACE = "InSpace";
        public const string IN_GRAVITY_ZONE = "InGravityZone";
        public const string RUNNING = "Run";
        public const string ALLOW_IMPACTS = "AllowImpacts";
        public const string INACTIVE = "Inactive";
        public const string CARRYING_OBJECT = "CarryingObject";
        public const string HEAD_BOBBING = "HeadBobbing";
        public const string EMOTE_STILL = "EmoteStill";
        public const string ENHANCED_JETPACK = "EnhancedJetpackOn";
        public const string CONTROLLING_WRECK_TURRET = "ControllingWreckTurret";
        public const string LOW_OXYGEN_USAGE_WRECK_TURRET = "LowOxygenUsageWreckTurret";
    }
}

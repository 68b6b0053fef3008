using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;

namespace SYSALIN.Game
{
    /// <summary>
    /// The local player's scene as its listeners see it: whether a game start is pending, the helm
    /// the player controls, the player's character, and the names of the scene's message hub
    /// events.
    /// </summary>
    public static class ShardPlayerScene
    {
        public const string CharacterEnterInhabitableEventName = "ShardPlayerScene.CharacterEnterInhabitable";
        public const string StartBoardingEvent = "ShardPlayerScene.StartBoarding";
        public const string EndBoardingEvent = "ShardPlayerScene.EndBoarding";

        private static readonly object NoCharacter = new object();

        /// <summary>
        /// True from the request to start a game until it has started.
        /// </summary>
        public static bool PendingGameStart { get; set; }

        /// <summary>
        /// The helm the local player controls, or null.
        /// </summary>
        public static Helm HelmController { get; set; }

        /// <summary>
        /// True while the local player's character is dead.
        /// </summary>
        public static bool IsPlayerDead
        {
            get
            {
                var local = SYSALIN.Game.Player.LocalPlayer.Instance;
                return local != null && ((ILifeform)local).State == LifeState.Dead;
            }
        }

        /// <summary>
        /// What identifies the local player's character; a value no player's equals while there is
        /// no local player.
        /// </summary>
        public static object LocalPlayerCharacterSource
        {
            get
            {
                var local = SYSALIN.Game.Player.LocalPlayer.Instance;
                return local != null ? local.ControlledCharacterSource : NoCharacter;
            }
        }

        public static CustomCharacterLocomotion GetCharacterLocomotion()
        {
            var local = SYSALIN.Game.Player.LocalPlayer.Instance;
            return local != null ? local.GetComponent<CustomCharacterLocomotion>() : null;
        }
    }
}

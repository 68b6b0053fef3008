using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's EVA abilities: their jetpack, and the notice that an EVA hunter hit them.
    /// </summary>
    public static class EvaAbilityController
    {
        /// <summary>
        /// The local player's jetpack ability, once their character has one.
        /// </summary>
        public static FlyJetpack _jetpack;

        /// <summary>
        /// Raised when an EVA hunter hits the local player.
        /// </summary>
        public static event Action OnLocalPlayerHitByEvaHunter;

        public static void LocalPlayerHitByEvaHunter()
        {
            OnLocalPlayerHitByEvaHunter?.Invoke();
        }
    }
}

using System.Collections.Generic;
using Opsive.UltimateCharacterController.Character.Abilities;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The abilities of the player the camera follows, by id, and whether that player is airborne.
    /// </summary>
    public static class LookPlayerAbilityController
    {
        /// <summary>
        /// The followed player's abilities, each added once its behaviour is found.
        /// </summary>
        public static readonly Dictionary<AbilityId, Ability> AbilityBehaviorCache = new Dictionary<AbilityId, Ability>();

        /// <summary>
        /// True while the followed player has no ground under them.
        /// </summary>
        public static bool IsAirborne { get; set; }

        public static void CacheAbility(AbilityId id, Ability ability)
        {
            if (ability == null)
            {
                AbilityBehaviorCache.Remove(id);
                return;
            }

            AbilityBehaviorCache[id] = ability;
            if (id == AbilityId.FlyJetpack && ability is FlyJetpack jetpack)
            {
                EvaAbilityController._jetpack = jetpack;
            }
        }
    }
}

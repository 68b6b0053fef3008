using System.Collections.Generic;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// The screen-effect sequences of a post-effects type, one per effect kind.
    /// </summary>
    public partial class PlayerPostEffectsType
    {
        /// <summary>
        /// Kind of screen effect a sequence plays. The value is the index of its material in
        /// PlayerDamagePostEffects.AllMaterials, so that list follows this order.
        /// </summary>
        public enum PlayerEffectType
        {
            FreezingRigidBody1,
            FreezingRigidBody2,
            FreezingRigidBody3,
            FreezingRigidBody4,
            FreezingRigidBody5,
            HeatingRigidBody1,
            HeatingRigidBody2,
            HeatingRigidBody3,
            HeatingRigidBody4,
            HeatingRigidBody5
        }

        /// <summary>
        /// SerializeReference keeps each entry's concrete sequence subclass.
        /// </summary>
        [SerializeReference]
        public List<PlayerPostEffectSequence> effectProfiles = new List<PlayerPostEffectSequence>();
    }
}

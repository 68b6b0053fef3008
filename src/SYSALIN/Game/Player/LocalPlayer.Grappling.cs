using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>The local player's client-side locomotion (null before the character is made).</summary>
        public ClientUltimateCharacterLocomotion ClientUltimateCharacterLocomotion => GetComponentInChildren<ClientUltimateCharacterLocomotion>();

        /// <summary>The platform the player stands on when it is a moving one; else null.</summary>
        public MovingSpacePlatform MovingActivePlatform => spacePlatform as MovingSpacePlatform;

        public bool IsAttachedToMovingSpacePlatform => MovingActivePlatform != null;

        /// <summary>The character's main rigidbody.</summary>
        public Rigidbody Rigidbody => MainRigidbody;
    }
}

using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Keeps the player's movement in step with the gravity of the space platform it stands on.
    /// </summary>
    public partial class PlayerMovementController
    {
        public readonly Player owner;

        /// <summary>
        /// True when the player moves under gravity; false when it floats.
        /// </summary>
        public bool GravityActive = true;

        /// <summary>
        /// The gravity multiplier of the platform, 1 where there is no platform.
        /// </summary>
        public float GravityMultiplier = 1f;

        public PlayerMovementController(Player owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Puts the player at the position; snapping also stops its motion.
        /// </summary>
        public void SetPosition(Vector3 position, bool snap)
        {
            owner.transform.position = position;
            if (snap)
            {
                var body = owner.Locomotion != null ? owner.MainRigidbody : null;
                if (body != null)
                {
                    body.position = position;
                    body.velocity = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Pushes the player by the given change of velocity.
        /// </summary>
        public void Move(Vector3 velocityChange)
        {
            owner.ExternalForcePush(velocityChange);
        }

        /// <summary>
        /// Reads the gravity of the platform that registered the player.
        /// </summary>
        public void UpdateGravityState()
        {
            SpacePlatform platform = owner.GetComponentInParent<SpacePlatform>();
            if (platform == null || !platform.RegisteredCharacters.Contains(owner))
            {
                GravityActive = true;
                GravityMultiplier = 1f;
                return;
            }
            GravityActive = platform.IsCharacterGravityZone && platform._gravityControllerActive;
            GravityMultiplier = platform.CharacterGravityMultiplier;
        }
    }
}

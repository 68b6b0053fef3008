using Gameplay.SpacePlatforms;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Keeps the player's movement in step with the gravity of the space platform it stands on.
    /// </summary>
    public class PlayerMovementController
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

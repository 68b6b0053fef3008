namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        public readonly LocalPhysicsBody LocalPhysicsBody = new LocalPhysicsBody();

        /// <summary>
        /// True while the character stands on ground.
        /// </summary>
        [System.NonSerialized] public bool IsGrounded;

        /// <summary>
        /// True while IK tilts the character (such as on a slope or while climbing).
        /// </summary>
        [System.NonSerialized] public bool ikTilted;

        public bool IsIkTilt()
        {
            return ikTilted;
        }
    }
}

namespace SYSALIN.Game.Player
{
    public partial class PlayerMovementController
    {
        /// <summary>
        /// The moved player's object.
        /// </summary>
        public UnityEngine.GameObject GameObject => owner != null ? owner.gameObject : null;
    }
}

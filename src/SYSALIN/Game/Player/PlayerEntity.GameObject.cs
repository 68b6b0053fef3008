namespace SYSALIN.Game.Player
{
    public partial class PlayerEntity
    {
        /// <summary>
        /// The owning player's object.
        /// </summary>
        public UnityEngine.GameObject GameObject => Owner != null ? Owner.gameObject : null;
    }
}

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player present over the network (local or remote); its character input component is
    /// looked up on its own game object.
    /// </summary>
    public partial class NetworkedPlayer : Player
    {
        private Opsive.Shared.Input.PlayerInput _playerInputs;

        /// <summary>
        /// The character input component on this player's game object, or null if it has none.
        /// </summary>
        public Opsive.Shared.Input.PlayerInput PlayerInputs =>
            this._playerInputs != null ? this._playerInputs : (this._playerInputs = this.GetComponent<Opsive.Shared.Input.PlayerInput>());
    }
}

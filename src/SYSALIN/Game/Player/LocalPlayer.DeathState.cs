namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        private DeathState deathState;

        /// <summary>
        /// The local player's death state.
        /// </summary>
        public DeathState DeathState => deathState ??= new DeathState(this);
    }
}

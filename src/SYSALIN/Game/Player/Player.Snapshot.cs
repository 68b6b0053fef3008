namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        private bool _jetpackEquipped;

        /// <summary>
        /// What identifies the character this player controls: its network entity.
        /// </summary>
        public object ControlledCharacterSource => Entity;

        /// <summary>
        /// Whether the player wears a jetpack; a change is told through the jetpack state's event.
        /// </summary>
        public bool JetpackEquipped
        {
            get => _jetpackEquipped;
            set
            {
                if (_jetpackEquipped == value)
                {
                    return;
                }

                _jetpackEquipped = value;
                jetpack.OnStateChange.Invoke(this, value);
            }
        }
    }
}

using Gameplay.Tags;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        public HealthValues _playerHealth;

        /// <summary>
        /// The player's health as its maximum and current value (MyMaxHealth and MyHealth).
        /// </summary>
        public HealthValues PlayerHealth => _playerHealth ??= new HealthValues(this);

        /// <summary>
        /// Adds the tag to the player's game data; a tag held already is not added twice.
        /// </summary>
        public void AddTag(CsTag tag)
        {
            var tags = gamedata.playerData.Tags;
            if (!tags.Contains(tag))
            {
                tags.Add(tag);
            }
        }

        /// <summary>
        /// Reads and writes a player's maximum and current health.
        /// </summary>
        public partial class HealthValues
        {
            public readonly LocalPlayer _player;

            public HealthValues(LocalPlayer player)
            {
                _player = player;
            }

            public int MaxHealth
            {
                get => _player.MyMaxHealth;
                set => _player.MyMaxHealth = value;
            }

            public int Health
            {
                get => _player.MyHealth;
                set => _player.MyHealth = value;
            }
        }
    }
}

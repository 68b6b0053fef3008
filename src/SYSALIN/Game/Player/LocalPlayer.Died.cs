using SYSALIN.Network;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// Published with the local player when its lifeform state turns to dead.
        /// </summary>
        public static readonly Channel<Player> OnDied = new Channel<Player>();

        private PlayerCommandInput _commandInput;

        /// <summary>
        /// The local player's command input; overridden while something else drives the commands.
        /// </summary>
        public PlayerCommandInput CommandInput => _commandInput ??= new PlayerCommandInput();
    }

    /// <summary>
    /// Whether the local player's command input is taken over by something else.
    /// </summary>
    public class PlayerCommandInput
    {
        private int _overrides;

        public void Override() => _overrides++;

        public void Release()
        {
            if (_overrides > 0)
            {
                _overrides--;
            }
        }

        public bool IsOverridden() => _overrides > 0;
    }
}

using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Checks a player's standing against the environment: whether it is sheltered (within life
    /// support, so the environment does not reach it) and the resources it has taken in.
    /// </summary>
    public class PlayerChecker
    {
        public bool Isested;

        public readonly Dictionary<PlayerAttributes.Resource, PlayerResourceState> States = new Dictionary<PlayerAttributes.Resource, PlayerResourceState>();

        /// <summary>
        /// The state of the resource, made at nothing on first ask.
        /// </summary>
        public PlayerResourceState GetState(PlayerAttributes.Resource resource)
        {
            if (!States.TryGetValue(resource, out var state))
            {
                state = new PlayerResourceState(resource);
                States[resource] = state;
            }
            return state;
        }
    }
}

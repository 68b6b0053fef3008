using System;
using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// A scenario running on this client for one player (or all, when Player is 0); told when the
    /// scenario state of its player changes.
    /// </summary>
    public class ClientScenario
    {
        public static readonly List<ClientScenario> Active = new List<ClientScenario>();

        public int Player;

        public event Action PropertiesChanged;

        public ClientScenario(int player)
        {
            Player = player;
        }

        public void Start()
        {
            if (!Active.Contains(this))
            {
                Active.Add(this);
            }
        }

        public void Stop()
        {
            Active.Remove(this);
        }

        /// <summary>
        /// Another player's properties changed.
        /// </summary>
        public void PlayerScenarioPropertiesChanged()
        {
            PropertiesChanged?.Invoke();
        }

        /// <summary>
        /// The local player set a property.
        /// </summary>
        public void ScenarioPropertyChanged()
        {
            PropertiesChanged?.Invoke();
        }
    }
}

using System;
using SYSALIN.Network;
using SYSALIN.Ship.Object;

namespace SYSALIN.Game
{
    /// <summary>
    /// Hands out the notices about the player's tools and supplies that the current game's model
    /// bus carries: for now a lifeform's oxygen deposit changing.
    /// </summary>
    public static class ToolsManager
    {
        /// <summary>
        /// Raised with the lifeform and its new oxygen deposit; handlers go on the current game's
        /// model bus channel, and none are kept while no game is running.
        /// </summary>
        public static event Action<ILifeform, float> LifeformOxygenDepositChanged
        {
            add
            {
                ModelEventBus bus = ClientGame.Current?.ModelEventBus;
                if (bus == null)
                {
                    return;
                }

                bus.OnLifeformOxygenDepositChanged ??= new Channel<ILifeform, float>(bus);
                bus.OnLifeformOxygenDepositChanged.Subscribe(value);
            }
            remove
            {
                ClientGame.Current?.ModelEventBus?.OnLifeformOxygenDepositChanged?.Unsubscribe(value);
            }
        }
    }
}

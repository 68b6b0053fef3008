using System;
using System.Collections.Generic;
using SYSALIN.Ship;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        private static readonly Dictionary<Action<IEnvironmentalObject>, Action<IEnvironmentalObject>> exitedShipHandlers = new Dictionary<Action<IEnvironmentalObject>, Action<IEnvironmentalObject>>();

        /// <summary>
        /// Raised with the local player when it leaves the ship (the view bus's left-space notice
        /// for the local player only).
        /// </summary>
        public static event Action<IEnvironmentalObject> LocalPlayerExitedShip
        {
            add
            {
                if (value == null || exitedShipHandlers.ContainsKey(value))
                {
                    return;
                }

                Action<IEnvironmentalObject> localOnly = environmentalObject =>
                {
                    if (environmentalObject is LocalPlayer)
                    {
                        value(environmentalObject);
                    }
                };
                exitedShipHandlers[value] = localOnly;
                LocalPlayerEnvironmentalCalculator.RegisterToObjectLeftSpace(localOnly);
            }
            remove
            {
                if (value == null || !exitedShipHandlers.TryGetValue(value, out var localOnly))
                {
                    return;
                }

                exitedShipHandlers.Remove(value);
                LocalPlayerEnvironmentalCalculator.UnRegisterFromObjectLeftSpace(localOnly);
            }
        }

        /// <summary>
        /// True when the local player has a jetpack, worn or carried; false without a local player.
        /// </summary>
        public static bool InJetpack => Instance != null && Instance.HasAnyJetpack();
    }
}

using System;
using Gameplay.Power;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The ship's core: the module the homunculus powers, wired to every circuit breaker of its
    /// ship.
    /// </summary>
    public class ShipCoreModule : CellModule
    {
        /// <summary>
        /// Calls the callback with the new state whenever a breaker of the core's ship is toggled.
        /// </summary>
        public void AddPowerCallbackToCircuits(Action<bool> callback)
        {
            var shipRoot = transform.root;
            foreach (var breaker in shipRoot.GetComponentsInChildren<PowerBreaker>(true))
            {
                breaker.OnToggledChange += callback;
            }
        }
    }
}

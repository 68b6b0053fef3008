using System;
using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Records what happens in the game for whoever follows it: pickups handed out and
    /// fabricator upgrades started.
    /// </summary>
    public class GameEventsService
    {
        public readonly List<PickupEvent> Pickups = new List<PickupEvent>();

        public int FabricatorUpgradesStarted { get; private set; }

        public event Action<PickupEvent> PickupAdded;
        public event Action FabricatorUpgradeStarted;

        /// <summary>
        /// True for a service that exists.
        /// </summary>
        public static implicit operator bool(GameEventsService service)
        {
            return service != null;
        }

        public void AddPickup(PickupEvent pickup)
        {
            if (pickup == null) return;
            Pickups.Add(pickup);
            PickupAdded?.Invoke(pickup);
        }

        public void FabricatorUpgradeStart()
        {
            FabricatorUpgradesStarted++;
            FabricatorUpgradeStarted?.Invoke();
        }
    }
}

using SYSALIN.Ship.Object;
using SYSALIN.Space;
using Gameplay.Utilities;

namespace Gameplay.Factory
{
    /// <summary>
    /// The resources the factory holds for printing: titanium, biomass, circuits and polymer;
    /// and how much faster refining runs on its own.
    /// </summary>
    public partial class CarryableFactoryLogic
    {
        public readonly ResourceInventory titaniumInventory = new ResourceInventory();
        public readonly ResourceInventory biomassInventory = new ResourceInventory();
        public readonly ResourceInventory circuitInventory = new ResourceInventory();
        public readonly ResourceInventory polymerInventory = new ResourceInventory();

        /// <summary>
        /// How much faster than normal the factory refines on its own; 1 is normal speed.
        /// </summary>
        public ModifiableFloat autoAccelerateRefiningRatio = new ModifiableFloat(1f);

        /// <summary>
        /// Takes the counts of the ship's stored resources into the factory: biomass as biomass,
        /// alloys as titanium and tech as circuits. The ship stores no polymer, so that count is
        /// kept.
        /// </summary>
        public void CopyShipResourceFactoryDataFrom(PlayerControlledShip ship)
        {
            if (ship == null)
            {
                return;
            }

            CopyCount(ship, ResourceType.Biomass, biomassInventory);
            CopyCount(ship, ResourceType.Alloys, titaniumInventory);
            CopyCount(ship, ResourceType.Tech, circuitInventory);
        }

        private static void CopyCount(PlayerControlledShip ship, ResourceType type, ResourceInventory inventory)
        {
            var amount = ship.LocalSpaceStorage.TryGetExistingResourceData(type, out var data) ? data.Amount : 0;
            inventory.slots[0].ItemCount.Value = amount;
        }
    
        /// <summary>
        /// How much of one resource the factory holds.
        /// </summary>
        public class ResourceAbundance
        {
            public ResourceType type;
            public float abundance;
        }

        /// <summary>
        /// The factory's stock of the resource: biomass, alloys as titanium, tech as circuits;
        /// none of any other.
        /// </summary>
        public ResourceAbundance GetResourceOfType(ResourceType type)
        {
            ResourceInventory inventory = type switch
            {
                ResourceType.Biomass => biomassInventory,
                ResourceType.Alloys => titaniumInventory,
                ResourceType.Tech => circuitInventory,
                _ => null
            };

            var total = 0;
            if (inventory != null)
            {
                foreach (var slot in inventory.slots)
                {
                    total += slot.ItemCount.Value;
                }
            }

            return new ResourceAbundance { type = type, abundance = total };
        }
    }
}

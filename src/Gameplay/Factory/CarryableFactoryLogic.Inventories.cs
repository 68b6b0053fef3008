namespace Gameplay.Factory
{
    /// <summary>
    /// The resources the factory holds for printing: titanium, biomass, circuits and polymer.
    /// </summary>
    public partial class CarryableFactoryLogic
    {
        public readonly ResourceInventory titaniumInventory = new ResourceInventory();
        public readonly ResourceInventory biomassInventory = new ResourceInventory();
        public readonly ResourceInventory circuitInventory = new ResourceInventory();
        public readonly ResourceInventory polymerInventory = new ResourceInventory();
    }
}

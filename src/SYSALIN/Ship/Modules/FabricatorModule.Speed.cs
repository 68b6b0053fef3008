namespace SYSALIN.Ship.Modules
{
    public partial class FabricatorModule
    {
        /// <summary>
        /// How fast the fabricator works, as a multiple of its base speed.
        /// </summary>
        public float operationSpeed = SimulationConstants.FABRICATOR_BASE_OPERATION_SPEED;
    }
}

using ResourceAssets;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The handling of the ship the local player has selected, kept in step with the selection.
    /// </summary>
    public class ShipHandlingSyncController
    {
        public readonly ShipHandling Handling = new ShipHandling();
    }

    /// <summary>
    /// A ship's handling: its velocity damping and its offset for mass.
    /// </summary>
    public class ShipHandling
    {
        public VelocityDampeningDef ShipSelDef;

        public float OffsetForMass;
    }
}

namespace ResourceAssets
{
    /// <summary>
    /// ShipLoadoutDataDef as the ship selection reads it: its id in the container, and how the
    /// ship handles.
    /// </summary>
    public partial class ShipLoadoutDataDef
    {
        /// <summary>
        /// This loadout's id in its container, the one its references hold.
        /// </summary>
        public GUIDUnion guid => assetGuid;

        /// <summary>
        /// How the ship's velocity is damped.
        /// </summary>
        public VelocityDampeningDef VelocityDampeningDef = new VelocityDampeningDef();

        /// <summary>
        /// The handling offset for the ship's mass.
        /// </summary>
        public float CurrentOffsetForMass;
    }
}

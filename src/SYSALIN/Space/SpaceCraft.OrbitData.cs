namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's orbit object data (its orbit radius and the rest), which the craft holds
        /// itself.
        /// </summary>
        public OrbitObject ShipOrbitObjectData => this;
    }
}

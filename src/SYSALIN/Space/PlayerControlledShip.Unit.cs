namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The ship as the unit that the buses report its notices for.
        /// </summary>
        public OrbitObject Unit => this;
    }
}

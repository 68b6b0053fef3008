namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The ship's communications model.
        /// </summary>
        public readonly ShipCommunications CommMO = new ShipCommunications();
    }
}

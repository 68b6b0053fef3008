using SYSALIN.Objects;

namespace SYSALIN.Client.Ship.Objects
{
    public partial interface ICarryableObjectActor
    {
        /// <summary>
        /// The carryable object this actor shows.
        /// </summary>
        CarryableObject carryableObject { get; }
    }
}

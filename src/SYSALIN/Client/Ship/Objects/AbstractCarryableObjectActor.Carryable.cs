/*
 * Exposes the actor's @object through the read-only carryableObject property.
 */
namespace SYSALIN.Client.Ship.Objects
{
    public abstract partial class AbstractCarryableObjectActor<T>
    {
        public SYSALIN.Objects.CarryableObject carryableObject => @object;
    }
}

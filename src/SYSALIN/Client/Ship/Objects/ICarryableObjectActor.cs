/*
 * Partial interface; this part adds switching a carryable's highlight on or off.
 */
namespace SYSALIN.Client.Ship.Objects
{
    public partial interface ICarryableObjectActor
    {
        void ToggleHighlight(bool isHighlighted);
    }
}

/*
 * Byte-backed kinds of object an urgency marker can point at, numbered 0 to 4.
 */
namespace UI.ObjectMarker
{
    public enum EUrgencyMarkerTargetSource : byte
    {
        Homunculus      = 0,
        ShipCore        = 1,
        HomunculusCarrier = 2,
        ShipPowerButton = 3,
        ShipPowerBreaker = 4
    }
}

using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// One reading of a socket's pickup: the held object, or empty.
    /// </summary>
    public readonly struct SocketPickupState
    {
        public readonly CarryableObject CarryableObjectRef;

        public SocketPickupState(CarryableObject carryable)
        {
            CarryableObjectRef = carryable;
        }

        public bool IsEmpty => CarryableObjectRef == null;
    }
}

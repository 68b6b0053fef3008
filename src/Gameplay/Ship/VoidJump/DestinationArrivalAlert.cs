using System;
using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Tells the crew that a jump system is arriving at a destination; alerts for the same
    /// system and destination are equal.
    /// </summary>
    public class DestinationArrivalAlert : IEquatable<DestinationArrivalAlert>
    {
        public VoidJumpSystem JumpSystem { get; }
        public FlightDestination Destination { get; }

        public DestinationArrivalAlert(VoidJumpSystem jumpSystem, FlightDestination destination)
        {
            JumpSystem = jumpSystem;
            Destination = destination;
        }

        public bool Equals(DestinationArrivalAlert other)
        {
            return other != null && JumpSystem == other.JumpSystem && Equals(Destination, other.Destination);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DestinationArrivalAlert);
        }

        public override int GetHashCode()
        {
            return ((JumpSystem != null ? JumpSystem.GetHashCode() : 0) * 397) ^ (Destination?.GetHashCode() ?? 0);
        }
    }
}

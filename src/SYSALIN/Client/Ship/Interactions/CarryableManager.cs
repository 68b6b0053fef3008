using SYSALIN.Network;
using SYSALIN.Objects;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Hands carryables between their holders; a carryable in a crane goes to whoever reaches for
    /// it first.
    /// </summary>
    public class CarryableManager
    {
        public static CarryableManager Instance { get; } = new CarryableManager();

        /// <summary>
        /// Takes the carryable out of the crane for the given player (or the server): the crane lets
        /// go of it and the taker becomes the owner of its network view. Does nothing once the
        /// carryable has left the crane, so a second reach for it is ignored.
        /// </summary>
        public void PickupCarryableInCrane(NetworkPlayerID carrierID, CarryableObject carryable)
        {
            if (carryable == null || !carryable.IsInCrane)
            {
                return;
            }

            carryable.IsInCrane = false;
            carryable.ReleaseFromCarrier();

            var view = carryable.PV;
            if (view != null && !carrierID.IsServer)
            {
                view.TransferOwnership(carrierID.Value);
            }
        }
    }
}

using SYSALIN.Objects;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// What the local player holds in hand: the payload that sockets offer to take.
    /// </summary>
    public class GrabHandler
    {
        public static GrabHandler Instance { get; } = new GrabHandler();

        /// <summary>
        /// The carryable in the local player's hands; null with empty hands.
        /// </summary>
        public CarryableObject CurrentPayload { get; private set; }

        public event System.Action<CarryableObject> PayloadChanged;

        public void SetPayload(CarryableObject payload)
        {
            if (CurrentPayload == payload)
            {
                return;
            }

            CurrentPayload = payload;
            PayloadChanged?.Invoke(payload);
        }
    }
}

using UnityEngine;

namespace UI.Ping
{
    public partial class PingableItem : IPingableObject
    {
        public PingableItem SetPing(bool startClearListeners = true)
        {
            if (IsDestroyed())
            {
                return null;
            }
            if (startClearListeners)
            {
                Pinged();
            }
            return this;
        }

        /// <summary>
        /// The ping location relative to the item; the item's own origin when it has none.
        /// </summary>
        public Vector3 GetPingLocalPosition()
        {
            return pingLocation != null ? transform.InverseTransformPoint(pingLocation.position) : Vector3.zero;
        }
    }
}

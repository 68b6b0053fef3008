using System.Collections.Generic;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// The offline simulation panel's list of the payloads spawned in the scene, which it can
    /// prime and launch without a network session.
    /// </summary>
    public static class OfflineSimulationPanel
    {
        private static readonly List<Payload> _payloads = new List<Payload>();

        /// <summary>
        /// The payloads registered so far (destroyed ones are dropped on the next registration).
        /// </summary>
        public static IReadOnlyList<Payload> Payloads => _payloads;

        /// <summary>
        /// Adds a payload to the panel's list, once; null is ignored.
        /// </summary>
        public static void RegisterPayload(Payload payload)
        {
            _payloads.RemoveAll(p => p == null);
            if (payload == null || _payloads.Contains(payload))
            {
                return;
            }

            _payloads.Add(payload);
        }
    }
}

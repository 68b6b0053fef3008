using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// A ship part built from connection circuits; each circuit may hold an upgrade module
    /// within its range.
    /// </summary>
    public class BuildableShipModule : MonoBehaviour
    {
        /// <summary>
        /// The handle of a circuit: where it sits, how far it reaches and the module it holds.
        /// </summary>
        [System.Serializable]
        public class CircuitHandle
        {
            public Vector3 Position;
            public float Range;
            public MonoBehaviour Module;

            /// <summary>
            /// True when the point is within range; the held module, if any, is handed out.
            /// </summary>
            public bool IsWithinRange(Vector3 point, out IUpgradeModule module)
            {
                module = Module as IUpgradeModule;
                return Vector3.Distance(Position, point) <= Range;
            }
        }

        [System.Serializable]
        public class ConnectionCircuit
        {
            public CircuitHandle Handle = new CircuitHandle();
        }

        [SerializeField] public List<ConnectionCircuit> connectionCircuits = new List<ConnectionCircuit>();

        public IEnumerable<ConnectionCircuit> GetConnectionCircuits => connectionCircuits;
    }
}

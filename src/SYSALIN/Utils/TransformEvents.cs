using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Utils
{
    /// <summary>
    /// Positions assigned to networked objects by view id, relative to their spatial parent; read
    /// when an object is reparented.
    /// </summary>
    public static class TransformEvents
    {
        public static readonly Dictionary<int, Vector3> assignedPositions = new Dictionary<int, Vector3>();
    }
}

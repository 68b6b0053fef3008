using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Keeps each drone's steering node for as long as the drone lives.
    /// </summary>
    public static class DroneNodes
    {
        /// <summary>
        /// A node kept by reference.
        /// </summary>
        public class Node
        {
            public Vector3 value;
        }

        public static readonly ConditionalWeakTable<IDrone, Node> nodes = new ConditionalWeakTable<IDrone, Node>();

        public static Vector3 Get(IDrone drone)
        {
            return nodes.TryGetValue(drone, out var node) ? node.value : Vector3.zero;
        }

        public static void Set(IDrone drone, Vector3 value)
        {
            nodes.GetOrCreateValue(drone).value = value;
        }
    }
}

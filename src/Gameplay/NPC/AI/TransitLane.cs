using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One leg of a void-jump route: the lane between two route nodes.
    /// </summary>
    public class TransitLane
    {
        public Transform FromNode;
        public Transform ToNode;

        public TransitLane(Transform fromNode, Transform toNode)
        {
            FromNode = fromNode;
            ToNode = toNode;
        }
    }
}

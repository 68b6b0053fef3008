using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Graphics
{
    /// <summary>
    /// Finds the occlusion nodes of the loaded scenes by their zone.
    /// </summary>
    public class OcclusionZoneManager
    {
        /// <summary>
        /// The transforms of every occlusion node whose zone's name is zoneType.
        /// </summary>
        public List<Transform> GetZoneTransformsByType(string zoneType)
        {
            var transforms = new List<Transform>();
            foreach (var node in UnityEngine.Object.FindObjectsOfType<OcclusionNode>())
            {
                if (node.OcclusionZone.ToString() == zoneType)
                {
                    transforms.Add(node.transform);
                }
            }

            return transforms;
        }
    }
}

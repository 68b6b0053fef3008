/*
 * Marker component that links a scene object to its SectorPoint asset. CreateSectorPoints builds
 * one named child under parent for each reference.
 */
using UnityEngine;

namespace Code.Gameplay
{
    public class SectorPointHandle : MonoBehaviour
    {
        
        public SectorPoint sectorPoint;
        
        public static void CreateSectorPoints(GameObject parent, Sector.SectorPointReference[] sectorPoints)
        {
            for (var i = 0; i < sectorPoints.Length; i++)
            {
                var reference = sectorPoints[i];
                var pointObject = new GameObject($"SectorPoint_{reference.sectorPoint.name}");
                
                pointObject.transform.parent = parent.transform;
                // Set after parenting, so the reference position is interpreted relative to the
                // parent.
                pointObject.transform.localPosition = reference.position;
                var handle = pointObject.AddComponent<SectorPointHandle>();
                handle.sectorPoint = reference.sectorPoint;
            }
        }
    }
}

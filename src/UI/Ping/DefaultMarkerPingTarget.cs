/*
 * Among the configured marker couplings, picks the one whose anchor is nearest the main camera and
 * whose anchor plane the mouse ray hits. It returns that marker's pingable item and a point on the
 * plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class DefaultMarkerPingTarget : PingTargetFinder
    {
        [SerializeField] public List<MarkerCoupling> markers;

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            // Discards the chosen marker's index, which the two-output overload also reports.
            return GetTarget(out int index, out localPos);
        }

        public PingableItem GetTarget(out int index, out Vector3 pos)
        {
            index = 0;
            pos = Vector3.zero;
            var min = float.MaxValue;
            PingableItem item = null;

            for (int i = 0; i < markers.Count; i++)
            {
                var sqrDistance = Vector3.SqrMagnitude(markers[i].Marker.GetAnchor().position - Camera.main.transform.position);
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Plane anchorPlane = new Plane(-markers[i].Marker.GetAnchor().forward, markers[i].Marker.GetAnchor().position);

                // Plane.Raycast is false when the ray runs parallel to the plane or meets it
                // behind its origin, so such a marker is skipped even if it is nearest. Example:
                // with squared distances 25 and then 9 and both planes hit, the second marker wins
                // and min becomes 9.
                if (sqrDistance < min && anchorPlane.Raycast(ray, out float enter))
                {
                    pos = anchorPlane.ClosestPointOnPlane(Camera.main.transform.position + ray.direction * enter);
                    index = i;
                    min = sqrDistance;
                    item = markers[i].pingableItem;
                }
            }

            return item;
        }
    }
}

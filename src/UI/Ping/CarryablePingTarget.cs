/*
 * Finds the pingable item in front of the player by casting from the main camera along its forward
 * axis, up to MAX_CARRYABLE_PING_DISTANCE. It returns that item together with the hit point in the
 * item's local space. A hit that carries a ClickerInteractable yields nothing. A carryable whose
 * interactable holds a PingableItem is taken first. Otherwise the first PingableItem among the
 * hit's parents is used, but only when objects is non-empty.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Objects;
using Gameplay.Carryables;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class CarryablePingTarget : PingTargetFinder
    {
        public static RaycastHit[] _raycastHitCache;

        public List<PingableItem> objects;

        public RaycastHit[] hitResults;

        public const float MAX_CARRYABLE_PING_DISTANCE = 3000f;

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            // A null result from PingSensor.raycastProvider is logged below and yields no target.
            GameObject hit = PingSensor.raycastProvider(Camera.main.transform.position, Camera.main.transform.forward, CarryablePingTarget.MAX_CARRYABLE_PING_DISTANCE);
            if (hit != null)
            {
                // The hit object's transform position is the ping point, not the exact contact
                // point of the ray.
                Vector3 globalPos = hit.transform.position;

                if (hit.GetComponent<ClickerInteractable>() == null)
                {

                    if (hit.HasComponent(out CarryableObject co) && co.HasComponent(out SYSALIN.Client.Player.Interactions.AbstractInteractable i, true))
                    {
                        i.TryGetComponent(out PingableItem pi);

                        if (pi != null)
                        {
                            Debug.Log("Carryable Ping - Server Item is Pingable directly hit " + co.name, co);

                            // The point is stored relative to the item's transform, so it stays
                            // attached to the item as the item moves.
                            localPos = pi.transform.InverseTransformPoint(globalPos);
                            return pi;
                        }
                    }

                    // The loop body does not use o. With one or more entries, it returns on the
                    // first pass whenever a parent PingableItem exists. With an empty list, the
                    // parent search never runs.
                    foreach (PingableItem o in objects)
                    {
                        if (hit.TryGetComponentInParent(out PingableItem item))
                        {
                            localPos = item.transform.InverseTransformPoint(globalPos);
                            Debug.Log("Carryable Ping - hit Server Item " + item.name, item);
                            return item;
                        }
                    }

                    // A carryable with no pingable parent is logged before returning no target;
                    // any other miss falls through without a log.
                    if (co)
                    {
                        Debug.Log(co.gameObject.name + " has no PingableItem in parent", co);
                        localPos = Vector3.zero;
                        return null;
                    }
                }
            }
            else
            {
                Debug.Log("[Ping] raycast is null");
            }
            localPos = Vector3.zero;
            return null;
        }
    }
}

/*
 * Abstract base for the serializable strategies a ping definition tries in turn. Each returns a
 * PingableItem plus a position, and FindNearest gives subclasses a search for the object closest
 * to the camera.
 */
using Opsive.Shared.Events;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public abstract partial class PingTargetFinder
    {
        public abstract PingableItem GetTarget(out Vector3 localPos);

        public MonoBehaviour FindNearest<T>(List<T> objects) where T: MonoBehaviour
        {
            // Squared distances are compared, which keeps the same order as true distances without
            // a square root. On a tie the earlier object is kept, and an empty list returns null.
            float shortestDistance = Mathf.Infinity;
            MonoBehaviour nearestObject = null;

            foreach (T o in objects)
            {
                float distanceToTarget = Vector3.SqrMagnitude(o.transform.position - Camera.main.transform.position);
                if (distanceToTarget < shortestDistance)
                {
                    shortestDistance = distanceToTarget;
                    nearestObject = o;
                }
            }
            return nearestObject;
        }
    }
}

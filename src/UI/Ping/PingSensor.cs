using System;
using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// The ray the ping finders look along: raycastProvider(origin, direction, maxDistance) gives the
    /// object first hit, or null. By default it is a physics raycast; another sensor may replace it.
    /// </summary>
    public static class PingSensor
    {
        public static Func<Vector3, Vector3, float, GameObject> raycastProvider = PhysicsRaycast;

        public static GameObject PhysicsRaycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Physics.Raycast(origin, direction, out RaycastHit hit, maxDistance) && hit.collider != null
                ? hit.collider.gameObject
                : null;
        }
    }
}

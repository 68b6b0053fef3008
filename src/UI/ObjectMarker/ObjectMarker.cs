using System;
using UI.Ping;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// What the ping finders ask of the markers on screen: the object the camera looks at, and the
    /// pingable object whose marker is left after culling those off screen.
    /// </summary>
    public static class ObjectMarker
    {
        public const float MAX_RAYCAST_DISTANCE = 3000f;

        /// <summary>
        /// Casts along the main camera's view into <paramref name="hitCache"/> (cleared first, so it
        /// holds this cast's hits up to the first empty entry) and gives the object of the closest
        /// hit, or null. The ray is drawn in <paramref name="debugColor"/> when one is given.
        /// </summary>
        public static void RaycastFromCamera(out GameObject closestHit, RaycastHit[] hitCache, Color debugColor = default)
        {
            closestHit = null;
            Array.Clear(hitCache, 0, hitCache.Length);
            var camera = Camera.main;
            if (camera == null)
            {
                return;
            }

            var origin = camera.transform.position;
            var direction = camera.transform.forward;
            if (debugColor != default)
            {
                Debug.DrawRay(origin, direction * MAX_RAYCAST_DISTANCE, debugColor);
            }

            int count = Physics.RaycastNonAlloc(origin, direction, hitCache, MAX_RAYCAST_DISTANCE);
            float closest = float.MaxValue;
            for (int i = 0; i < count; i++)
            {
                if (hitCache[i].collider != null && hitCache[i].distance < closest)
                {
                    closest = hitCache[i].distance;
                    closestHit = hitCache[i].collider.gameObject;
                }
            }
        }

        /// <summary>
        /// Culls the pingable items that are behind the main camera or off screen and gives the one
        /// nearest the centre of the view, or null.
        /// </summary>
        public static IPingableObject DoMarkerScreenCulling()
        {
            var camera = Camera.main;
            if (camera == null)
            {
                return null;
            }

            IPingableObject best = null;
            float bestDistance = float.MaxValue;
            var centre = new Vector2(0.5f, 0.5f);
            foreach (var item in UnityEngine.Object.FindObjectsOfType<PingableItem>())
            {
                var anchor = item.FollowTransform != null ? item.FollowTransform : item.transform;
                Vector3 viewport = camera.WorldToViewportPoint(anchor.position);
                if (viewport.z <= 0f || viewport.x < 0f || viewport.x > 1f || viewport.y < 0f || viewport.y > 1f)
                {
                    continue;
                }

                float distance = Vector2.Distance(new Vector2(viewport.x, viewport.y), centre);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = item;
                }
            }
            return best;
        }
    }
}

// Stand-in for the Unity engine's physics scene (PhysX behind UnityEngine.PhysicsModule): answers the queries against the
// enabled colliders' world bounds, moves non-kinematic rigidbodies by their velocities on the fixed step and sends the
// trigger and collision messages when bounds begin, go on or stop overlapping. No solver: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The colliders and rigidbodies that are active in the scene, the queries over their world bounds (nearest first) and
    /// the fixed step: integration of velocities, then OnTrigger/OnCollision Enter, Stay and Exit.
    /// </summary>
    internal static class PhysicsWorld
    {
        private static readonly List<Collider> s_Colliders = new List<Collider>();
        private static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static PhysicsWorld()
        {
            Engine.FixedUpdated += Step;
            Engine.Resetting += () =>
            {
                s_Colliders.Clear();
                s_Bodies.Clear();
                s_Touching.Clear();
            };
        }

        internal static void Add(Collider c)
        {
            if (!s_Colliders.Contains(c))
            {
                s_Colliders.Add(c);
            }
        }

        internal static void Remove(Collider c) => s_Colliders.Remove(c);

        internal static void Add(Rigidbody body)
        {
            if (!s_Bodies.Contains(body))
            {
                s_Bodies.Add(body);
            }
        }

        internal static void Remove(Rigidbody body) => s_Bodies.Remove(body);

        /// <summary>The axis-aligned world box around a local box of the transform.</summary>
        internal static Bounds ToWorld(Transform t, Vector3 center, Vector3 size)
        {
            return t == null ? new Bounds(center, size) : ToWorld(t, center, size, t.localToWorldMatrix);
        }

        private static Bounds ToWorld(Transform t, Vector3 center, Vector3 size, Matrix4x4 m)
        {
            Vector3 c = m.MultiplyPoint3x4(center);
            Vector3 e = size * 0.5f;
            Vector3 ext = new Vector3(
                Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
                Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
                Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
            return new Bounds(c, ext * 2f);
        }

        private static bool Live(Collider c)
        {
            return !c.m_Destroyed && c.enabled && (object)c.m_GameObject != null && c.m_GameObject.activeInHierarchy;
        }

        private static bool Passes(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if (!Live(c) || (layerMask & (1 << c.m_GameObject.layer)) == 0)
            {
                return false;
            }
            if (c.isTrigger)
            {
                return q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && Physics.queriesHitTriggers);
            }
            return true;
        }

        /// <summary>
        /// Where a box of half-extents ext swept from origin along the unit direction first meets the bounds (a ray when ext is
        /// zero); bounds that already hold it are not hit, as the engine's casts skip what they start in.
        /// </summary>
        internal static bool Cast(Collider c, Bounds b, Vector3 origin, Vector3 dir, Vector3 ext, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Bounds target = b;
            b.Expand(ext * 2f);
            Vector3 mn = b.min, mx = b.max;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = origin[i], d = dir[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < mn[i] || o > mx[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
                float near = Math.Min(t1, t2);
                if (near > tMin)
                {
                    tMin = near;
                    axis = i;
                }
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (axis < 0 || tMin < 0f || tMin > tMax || tMin > maxDistance)
            {
                return false;
            }
            Vector3 normal = Vector3.zero;
            normal[axis] = dir[axis] > 0f ? -1f : 1f;
            Vector3 center = origin + dir * tMin;
            hit = new RaycastHit { collider = c, distance = tMin, normal = normal, point = target.ClosestPoint(center) };
            return true;
        }

        /// <summary>Every collider that the ray or swept box (half-extents ext) meets within maxDistance, nearest first.</summary>
        internal static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, Vector3 ext, float maxDistance, int layerMask, QueryTriggerInteraction q, Rigidbody skip = null)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f)
            {
                return hits;
            }
            Vector3 dir = direction.normalized;
            foreach (Collider c in s_Colliders.ToArray())
            {
                if (Passes(c, layerMask, q) && ((object)skip == null || !ReferenceEquals(c.attachedRigidbody, skip)) && Cast(c, c.bounds, origin, dir, ext, maxDistance, out RaycastHit hit))
                {
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        internal static bool CastFirst(Vector3 origin, Vector3 direction, Vector3 ext, float maxDistance, int layerMask, QueryTriggerInteraction q, out RaycastHit hit)
        {
            List<RaycastHit> hits = CastAll(origin, direction, ext, maxDistance, layerMask, q);
            hit = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        /// <summary>The colliders whose bounds come within radius of the point, nearest first.</summary>
        internal static List<Collider> OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction q)
        {
            return s_Colliders.ToArray()
                .Where(c => Passes(c, layerMask, q))
                .Select(c => (c, d: c.bounds.SqrDistance(position)))
                .Where(p => p.d <= radius * radius)
                .OrderBy(p => p.d)
                .Select(p => p.c)
                .ToList();
        }

        /// <summary>The half-extents of the axis-aligned box around a box turned by the orientation (none: not turned).</summary>
        internal static Vector3 Turned(Vector3 halfExtents, Quaternion orientation)
        {
            Quaternion r = orientation.x == 0f && orientation.y == 0f && orientation.z == 0f && orientation.w == 0f ? Quaternion.identity : orientation;
            return ToWorld(null, Vector3.zero, halfExtents * 2f, Matrix4x4.TRS(Vector3.zero, r, Vector3.one)).extents;
        }

        /// <summary>The half-extents of the box around a capsule between two points.</summary>
        internal static Vector3 Capsule(Vector3 p0, Vector3 p1, float radius)
        {
            Vector3 d = p1 - p0;
            return new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z)) * 0.5f + Vector3.one * radius;
        }

        /// <summary>The colliders whose bounds meet the box (world axes), nearest first.</summary>
        internal static List<Collider> OverlapBox(Vector3 center, Vector3 ext, int layerMask, QueryTriggerInteraction q)
        {
            Bounds box = new Bounds(center, ext * 2f);
            return s_Colliders.ToArray()
                .Where(c => Passes(c, layerMask, q) && c.bounds.Intersects(box))
                .OrderBy(c => c.bounds.SqrDistance(center))
                .ToList();
        }

        internal static int Fill<T>(List<T> found, T[] results)
        {
            int n = Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++)
            {
                results[i] = found[i];
            }
            return n;
        }

        // ---- The fixed step ----

        private static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody body in s_Bodies.ToArray())
            {
                if (!body.m_Destroyed && !body.isKinematic)
                {
                    body.Integrate(dt);
                }
            }
            Contacts();
        }

        private static Rigidbody Body(Collider c)
        {
            Rigidbody rb = c.attachedRigidbody;
            return rb != null && rb.detectCollisions ? rb : null;
        }

        private static bool Pairs(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
        {
            if ((object)ra != null && ReferenceEquals(ra, rb))
            {
                return false;
            }
            return !Physics.GetIgnoreCollision(a, b) && !Physics.GetIgnoreLayerCollision(a.m_GameObject.layer, b.m_GameObject.layer);
        }

        /// <summary>Compares the overlapping pairs with the last step's and sends Enter, Stay and Exit to both sides.</summary>
        private static void Contacts()
        {
            Collider[] live = s_Colliders.Where(Live).ToArray();
            Bounds[] bounds = live.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = live.Select(Body).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    bool moving = bodies[i] != null || bodies[j] != null || live[i] is CharacterController || live[j] is CharacterController;
                    if (moving && bounds[i].Intersects(bounds[j]) && Pairs(live[i], live[j], bodies[i], bodies[j]))
                    {
                        now.Add(live[i].GetInstanceID() < live[j].GetInstanceID() ? (live[i], live[j]) : (live[j], live[i]));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = s_Touching;
            s_Touching = now;
            foreach ((Collider a, Collider b) in now.ToArray())
            {
                Send(a, b, before.Contains((a, b)) ? "Stay" : "Enter");
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!now.Contains((a, b)) && Live(a) && Live(b))
                {
                    Send(a, b, "Exit");
                }
            }
        }

        private static void Send(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                SendTo(a, "OnTrigger" + phase, b);
                SendTo(b, "OnTrigger" + phase, a);
                return;
            }
            Rigidbody ra = Body(a), rb = Body(b);
            bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
            if (dynamic || a is CharacterController || b is CharacterController)
            {
                SendTo(a, "OnCollision" + phase, Collision(a, b, ra, rb));
                SendTo(b, "OnCollision" + phase, Collision(b, a, rb, ra));
            }
        }

        private static Collision Collision(Collider self, Collider other, Rigidbody selfBody, Rigidbody otherBody)
        {
            Vector3 otherCenter = other.bounds.center;
            Vector3 point = self.bounds.ClosestPoint(otherCenter);
            Vector3 normal = self.bounds.center - otherCenter;
            ContactPoint contact = new ContactPoint
            {
                point = point,
                normal = normal.sqrMagnitude > 0f ? normal.normalized : Vector3.up,
                thisCollider = self,
                otherCollider = other
            };
            Vector3 v = (selfBody != null ? selfBody.velocity : Vector3.zero) - (otherBody != null ? otherBody.velocity : Vector3.zero);
            return new Collision { collider = other, rigidbody = otherBody, relativeVelocity = v, contacts = new[] { contact } };
        }

        /// <summary>To the collider's object and, when it is another, to its rigidbody's object (disabled scripts too, as the engine does).</summary>
        private static void SendTo(Collider c, string message, object value)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            Messages.Send(c.m_GameObject, message, value);
            Rigidbody body = c.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.m_GameObject, c.m_GameObject) && !body.m_GameObject.m_Destroyed)
            {
                Messages.Send(body.m_GameObject, message, value);
            }
        }
    }
}

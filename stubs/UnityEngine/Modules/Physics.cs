// Stand-in for the Unity engine's physics module (UnityEngine.PhysicsModule): bodies and colliders that keep their values; queries,
// messages and the motion of bodies are PhysicsWorld's (stubs/UnityEngine/Physics), over the colliders' world bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the physics API of the Unity engine. Colliders register with PhysicsWorld when they
    /// are enabled and leave it when they are disabled or destroyed. Their world boxes are rebuilt
    /// from shape and transform on every read. Physics and PhysicsScene pass each cast and overlap
    /// to PhysicsWorld, with capsules and turned boxes given as boxes. Rigidbody turns forces into
    /// velocity changes at once and moves its transform in Integrate, which is called from outside.
    /// Joints, materials and most settings are only stored.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum PhysicMaterialCombine { Average, Minimum, Multiply, Maximum }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Friction and bounciness of a collider, kept as set.</summary>
    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public float bounciness { get; set; }
        public PhysicMaterialCombine frictionCombine { get; set; }
        public PhysicMaterialCombine bounceCombine { get; set; }
    }

    /// <summary>A collider: keeps its flags; its world bounds come from its shape and transform, and queries meet those bounds.</summary>
    public class Collider : Component
    {
        internal override void EngineOnEnable() => PhysicsWorld.Add(this);
        internal override void EngineOnDisable() => PhysicsWorld.Remove(this);
        internal override void EngineOnDestroy() => PhysicsWorld.Remove(this);

        /// <summary>The shape's box in the transform's space (a point for a collider of no known shape).</summary>
        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.zero);

        private bool _enabled = true;
        /// <summary>
        /// The setter only stores the flag and calls neither EngineOnDisable nor EngineOnEnable, so
        /// the collider stays registered with PhysicsWorld. In Unity, a disabled collider takes no
        /// part in physics. Collider.Raycast here does check the flag.
        /// </summary>
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }
        public Rigidbody attachedRigidbody => transform == null ? null : transform.GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => PhysicsWorld.ToWorld(transform, LocalBox.center, LocalBox.size);
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return enabled && ray.direction.sqrMagnitude > 0f && PhysicsWorld.Cast(this, bounds, ray.origin, ray.direction, Vector3.zero, maxDistance, out hitInfo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform != null ? transform.lossyScale : Vector3.one;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform != null ? transform.TransformPoint(center) : center, Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Bounds LocalBox => CapsuleBox(center, radius, height, direction);

        internal static Bounds CapsuleBox(Vector3 center, float radius, float height, int direction)
        {
            Vector3 size = Vector3.one * (2f * radius);
            size[direction] = Math.Max(height, 2f * radius);
            return new Bounds(center, size);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        internal override Bounds LocalBox => sharedMesh != null ? sharedMesh.bounds : base.LocalBox;
    }

    /// <summary>A character controller: Move/SimpleMove move the transform by the motion asked for (no collisions).</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public bool detectCollisions { get; set; } = true;
        public CollisionFlags collisionFlags { get; private set; }
        internal override Bounds LocalBox => CapsuleCollider.CapsuleBox(center, radius, height, 1);

        /// <summary>
        /// Unlike Unity, which slides the controller along colliders and reports Sides, Above or
        /// Below, this moves by the full motion and always returns None. It never sets isGrounded
        /// or collisionFlags. Velocity is motion divided by Time.deltaTime, or zero when deltaTime
        /// is zero.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (transform != null)
            {
                transform.position += motion;
            }
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }

        /// <summary>
        /// Unity's SimpleMove ignores the y speed, applies gravity and returns isGrounded. Here the
        /// whole speed, y included, is moved over one deltaTime with no gravity, and the result is
        /// always false.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            Move(speed * Time.deltaTime);
            return false;
        }
    }

    /// <summary>A rigid body: forces change its velocities by mass and force mode; when not kinematic, each fixed step moves it by them (damped, constrained); no collision response.</summary>
    public class Rigidbody : Component
    {
        internal override void EngineOnEnable() => PhysicsWorld.Add(this);
        internal override void EngineOnDisable() => PhysicsWorld.Remove(this);
        internal override void EngineOnDestroy() => PhysicsWorld.Remove(this);

        /// <summary>One fixed step of motion: damping, constraints, then the move by the linear and angular velocity.</summary>
        internal void Integrate(float dt)
        {
            if (_sleeping)
            {
                return;
            }
            Vector3 v = velocity * Math.Max(0f, 1f - drag * dt);
            Vector3 w = angularVelocity * Math.Max(0f, 1f - angularDrag * dt);
            if (w.magnitude > maxAngularVelocity)
            {
                w = w.normalized * maxAngularVelocity;
            }
            for (int i = 0; i < 3; i++)
            {
                if ((constraints & (RigidbodyConstraints)(2 << i)) != 0)
                {
                    v[i] = 0f;
                }
                if ((constraints & (RigidbodyConstraints)(16 << i)) != 0)
                {
                    w[i] = 0f;
                }
            }
            velocity = v;
            angularVelocity = w;
            if (v.sqrMagnitude > 0f)
            {
                position += v * dt;
            }
            if (w.sqrMagnitude > 0f)
            {
                rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * rotation;
            }
        }

        private Vector3 _position;
        private Quaternion _rotation = Quaternion.identity;
        private bool _hasPose;

        public Vector3 velocity { get; set; }
        public Vector3 linearVelocity { get => velocity; set => velocity = value; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float linearDamping { get => drag; set => drag = value; }
        public float angularDamping { get => angularDrag; set => angularDrag = value; }
        public float maxAngularVelocity { get; set; } = 7f;
        public float maxDepenetrationVelocity { get; set; } = 1e32f;
        public float sleepThreshold { get; set; } = 0.005f;
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass => position + rotation * centerOfMass;
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public RigidbodyConstraints constraints { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }
        public bool IsSleeping() => _sleeping;
        private bool _sleeping;
        public void Sleep() { _sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() => _sleeping = false;

        public Vector3 position
        {
            get => transform != null ? transform.position : _position;
            set { _position = value; if (transform != null) transform.position = value; }
        }

        public Quaternion rotation
        {
            get => transform != null ? transform.rotation : _rotation;
            set { _rotation = value; if (transform != null) transform.rotation = value; }
        }

        public void MovePosition(Vector3 p) => position = p;
        public void MoveRotation(Quaternion r) => rotation = r;
        public void Move(Vector3 p, Quaternion r)
        {
            position = p;
            rotation = r;
        }

        private Vector3 VelocityChange(Vector3 force, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: return force * (dt / (mass <= 0f ? 1f : mass));
                case ForceMode.Acceleration: return force * dt;
                case ForceMode.Impulse: return force / (mass <= 0f ? 1f : mass);
                default: return force;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += VelocityChange(force, mode);
                _sleeping = false;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(rotation * force, mode);

        /// <summary>
        /// Unity divides torque by the inertia tensor. Here VelocityChange divides by mass in the
        /// Force and Impulse modes, just as for a force, so inertiaTensor never affects angular
        /// velocity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                angularVelocity += VelocityChange(torque, mode);
            }
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(rotation * torque, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        /// <summary>
        /// upwardsModifier is ignored here, while Unity uses it to lift the direction of the push.
        /// The force falls linearly to zero at explosionRadius: force 10, radius 5 and distance 4
        /// give 10 × (1 − 4/5) = 2. A body at the centre is pushed straight up.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (dist <= explosionRadius)
            {
                float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
                AddForce(dist > 0f ? d / dist * f : Vector3.up * f, mode);
            }
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
        public Vector3 GetRelativePointVelocity(Vector3 relativePoint) => GetPointVelocity(transform != null ? transform.TransformPoint(relativePoint) : relativePoint);
        public Vector3 ClosestPointOnBounds(Vector3 p) => OwnBounds(out Bounds b) ? b.ClosestPoint(p) : p;
        public void ResetCenterOfMass() => centerOfMass = Vector3.zero;
        public void ResetInertiaTensor() => inertiaTensor = Vector3.one;
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = SweepTestAll(direction, maxDistance, q);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        /// <summary>Sweeps the box around this body's colliders; its own colliders are not hit.</summary>
        public RaycastHit[] SweepTestAll(Vector3 direction, float maxDistance = float.PositiveInfinity, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return OwnBounds(out Bounds b) ? PhysicsWorld.CastAll(b.center, direction, b.extents, maxDistance, Physics.DefaultRaycastLayers, q, this).ToArray() : new RaycastHit[0];
        }

        private bool OwnBounds(out Bounds b)
        {
            b = default;
            Collider[] own = transform != null ? GetComponentsInChildren<Collider>() : new Collider[0];
            for (int i = 0; i < own.Length; i++)
            {
                if (i == 0)
                {
                    b = own[0].bounds;
                }
                b.Encapsulate(own[i].bounds);
            }
            return own.Length > 0;
        }
    }

    /// <summary>The result of a query: the collider hit, where, its box face's normal and the distance along the ray.</summary>
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Vector2 textureCoord { get; set; }
        public int triangleIndex { get; set; }
        public Vector3 barycentricCoordinate { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float separation { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
    }

    /// <summary>A collision as given to OnCollisionEnter and the like.</summary>
    public class Collision
    {
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public Vector3 impulse { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public int contactCount => contacts.Length;
        public Transform transform => collider != null ? collider.transform : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public ContactPoint GetContact(int index) => contacts[index];
        public int GetContacts(ContactPoint[] buffer)
        {
            int n = Math.Min(buffer.Length, contacts.Length);
            Array.Copy(contacts, buffer, n);
            return n;
        }
        public int GetContacts(List<ContactPoint> buffer)
        {
            buffer.Clear();
            buffer.AddRange(contacts);
            return contacts.Length;
        }
    }

    /// <summary>A joint between bodies; keeps its settings.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;
        public bool enableCollision { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
    }

    public class FixedJoint : Joint
    {
    }

    public class HingeJoint : Joint
    {
        public bool useLimits { get; set; }
        public bool useMotor { get; set; }
        public bool useSpring { get; set; }
        /// <summary>
        /// Always 0 here, while Unity gives the joint's current angle in degrees from its rest
        /// position.
        /// </summary>
        public float angle => 0f;
    }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;
        public float damper { get; set; } = 0.2f;
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class ConfigurableJoint : Joint
    {
        public ConfigurableJointMotion xMotion { get; set; }
        public ConfigurableJointMotion yMotion { get; set; }
        public ConfigurableJointMotion zMotion { get; set; }
        public ConfigurableJointMotion angularXMotion { get; set; }
        public ConfigurableJointMotion angularYMotion { get; set; }
        public ConfigurableJointMotion angularZMotion { get; set; }
        public Vector3 targetPosition { get; set; }
        public Quaternion targetRotation { get; set; } = Quaternion.identity;
    }

    /// <summary>The physics world: its queries are the default scene's; Simulate steps nothing (the frame loop's fixed step moves the bodies).</summary>
    public struct PhysicsScene : IEquatable<PhysicsScene>
    {
        internal int handle;
        /// <summary>
        /// IsValid and IsEmpty are fixed at true whatever the handle, whereas Unity reports on the
        /// scene that the handle names.
        /// </summary>
        public bool IsValid() => true;
        public bool IsEmpty() => true;
        public void Simulate(float step) { }
        public bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Physics.Raycast(origin, direction, maxDistance, layerMask, q);
        public bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Physics.Raycast(origin, direction, out hitInfo, maxDistance, layerMask, q);
        public int Raycast(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Physics.RaycastNonAlloc(origin, direction, results, maxDistance, layerMask, q);
        public bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = Physics.DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Physics.SphereCast(origin, radius, direction, out hitInfo, maxDistance, layerMask, q);
        public int OverlapSphere(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction q) => Physics.OverlapSphereNonAlloc(position, radius, results, layerMask, q);
        public int OverlapBox(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask = Physics.DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Physics.OverlapBoxNonAlloc(center, halfExtents, results, orientation, layerMask, q);
        public bool Equals(PhysicsScene other) => handle == other.handle;
        public override bool Equals(object obj) => obj is PhysicsScene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(PhysicsScene a, PhysicsScene b) => a.handle == b.handle;
        public static bool operator !=(PhysicsScene a, PhysicsScene b) => a.handle != b.handle;
    }

    /// <summary>Physics queries and settings: casts and overlaps meet the colliders' world bounds (nearest first; capsules and turned boxes as the boxes around them); ignore lists and settings are kept.</summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        private const float Inf = float.PositiveInfinity;
        private static readonly HashSet<(Collider, Collider)> IgnoredPairs = new HashSet<(Collider, Collider)>();
        private static readonly bool[,] IgnoredLayers = new bool[32, 32];

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool autoSyncTransforms { get; set; }
        public static bool autoSimulation { get; set; } = true;
        public static SimulationMode simulationMode { get; set; }
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesHitBackfaces { get; set; }
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static float bounceThreshold { get; set; } = 2f;
        public static float sleepThreshold { get; set; } = 0.005f;
        public static int defaultSolverIterations { get; set; } = 6;
        public static int defaultSolverVelocityIterations { get; set; } = 1;
        public static PhysicsScene defaultPhysicsScene => default;

        /// <summary>
        /// Does nothing here, unlike Unity, where it advances the simulation by step.
        /// </summary>
        public static void Simulate(float step) { }
        /// <summary>
        /// Does nothing. Collider.bounds reads the transform on every call, so queries here already
        /// see transform changes.
        /// </summary>
        public static void SyncTransforms() { }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastFirst(origin, direction, Vector3.zero, maxDistance, layerMask, q, out _);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastFirst(origin, direction, Vector3.zero, maxDistance, layerMask, q, out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, maxDistance, layerMask, q);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastAll(origin, direction, Vector3.zero, maxDistance, layerMask, q).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, q);
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.CastAll(origin, direction, Vector3.zero, maxDistance, layerMask, q), results);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => RaycastNonAlloc(ray.origin, ray.direction, results, maxDistance, layerMask, q);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Linecast(start, end, out _, layerMask, q);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, q);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastFirst(origin, direction, Vector3.one * radius, maxDistance, layerMask, q, out hitInfo);
        public static bool SphereCast(Ray ray, float radius, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCast(ray.origin, radius, ray.direction, out _, maxDistance, layerMask, q);
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, q);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastAll(origin, direction, Vector3.one * radius, maxDistance, layerMask, q).ToArray();
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, q);
        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.CastAll(origin, direction, Vector3.one * radius, maxDistance, layerMask, q), results);
        public static int SphereCastNonAlloc(Ray ray, float radius, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCastNonAlloc(ray.origin, radius, ray.direction, results, maxDistance, layerMask, q);
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => CapsuleCast(point1, point2, radius, direction, out _, maxDistance, layerMask, q);
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastFirst((point1 + point2) * 0.5f, direction, PhysicsWorld.Capsule(point1, point2, radius), maxDistance, layerMask, q, out hitInfo);
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastAll((point1 + point2) * 0.5f, direction, PhysicsWorld.Capsule(point1, point2, radius), maxDistance, layerMask, q).ToArray();
        public static int CapsuleCastNonAlloc(Vector3 point1, Vector3 point2, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.CastAll((point1 + point2) * 0.5f, direction, PhysicsWorld.Capsule(point1, point2, radius), maxDistance, layerMask, q), results);
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation = default, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastFirst(center, direction, PhysicsWorld.Turned(halfExtents, orientation), maxDistance, layerMask, q, out hitInfo);
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation = default, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.CastAll(center, direction, PhysicsWorld.Turned(halfExtents, orientation), maxDistance, layerMask, q).ToArray();
        public static int BoxCastNonAlloc(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation = default, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.CastAll(center, direction, PhysicsWorld.Turned(halfExtents, orientation), maxDistance, layerMask, q), results);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapSphere(position, radius, layerMask, q).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.OverlapSphere(position, radius, layerMask, q), results);
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapBox(center, PhysicsWorld.Turned(halfExtents, orientation), layerMask, q).ToArray();
        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation = default, int mask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.OverlapBox(center, PhysicsWorld.Turned(halfExtents, orientation), mask, q), results);
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapBox((point0 + point1) * 0.5f, PhysicsWorld.Capsule(point0, point1, radius), layerMask, q).ToArray();
        public static int OverlapCapsuleNonAlloc(Vector3 point0, Vector3 point1, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.Fill(PhysicsWorld.OverlapBox((point0 + point1) * 0.5f, PhysicsWorld.Capsule(point0, point1, radius), layerMask, q), results);
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapSphere(position, radius, layerMask, q).Count > 0;
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layermask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapBox(center, PhysicsWorld.Turned(halfExtents, orientation), layermask, q).Count > 0;
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layermask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => PhysicsWorld.OverlapBox((start + end) * 0.5f, PhysicsWorld.Capsule(start, end, radius), layermask, q).Count > 0;

        /// <summary>
        /// Returns point unchanged for every collider and pose, whereas Unity returns the point on
        /// the collider nearest to it.
        /// </summary>
        public static Vector3 ClosestPoint(Vector3 point, Collider collider, Vector3 position, Quaternion rotation) => point;
        /// <summary>
        /// Always reports no overlap, with zero direction and distance. Unity computes the
        /// separation needed to push the two posed colliders apart.
        /// </summary>
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        {
            direction = Vector3.zero;
            distance = 0f;
            return false;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore)
            {
                IgnoredPairs.Add((collider1, collider2));
                IgnoredPairs.Add((collider2, collider1));
            }
            else
            {
                IgnoredPairs.Remove((collider1, collider2));
                IgnoredPairs.Remove((collider2, collider1));
            }
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) => IgnoredPairs.Contains((collider1, collider2));

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            IgnoredLayers[layer1, layer2] = ignore;
            IgnoredLayers[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => IgnoredLayers[layer1, layer2];
    }

    public enum SimulationMode { FixedUpdate, Update, Script }
}

using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The motion of one orbit object: where it is, how fast it moves (its rigidbody's velocity,
    /// or the velocity set on it), where it will be next step, and the centre it orbits.
    /// </summary>
    public partial class OrbitLogic
    {
        private readonly OrbitObject _owner;
        private Vector3 _velocity;
        private OrbitSystemLogic _system;

        public OrbitLogic(OrbitObject owner)
        {
            _owner = owner;
        }

        private Rigidbody Body => _owner.GetComponent<Rigidbody>();

        /// <summary>
        /// The star system the object moves in.
        /// </summary>
        public OrbitSystemLogic System => _system ??= new OrbitSystemLogic(_owner);

        /// <summary>
        /// The object this motion belongs to.
        /// </summary>
        public OrbitObject OrbitObject => _owner;

        public Vector3 ObjectPosition => _owner.transform.position;

        /// <summary>
        /// How fast the object moves.
        /// </summary>
        public float speed => Velocity.magnitude;

        /// <summary>
        /// True when <paramref name="candidate"/> launched this object or carries it.
        /// </summary>
        public bool IsOwnedBy(OrbitObject candidate)
        {
            return candidate != null && (_owner.sourceSpacecraft == candidate || _owner.spatialParent == candidate);
        }

        public Vector3 Position
        {
            get => ObjectPosition;
            set => SetPosition(value);
        }

        /// <summary>
        /// The transform the motion moves.
        /// </summary>
        public Transform transform => _owner.transform;

        /// <summary>
        /// The object's own scale in the simulation, which its transform goes back to after an
        /// effect (a jump) changed it; 1 unless set.
        /// </summary>
        public float Scale = 1f;

        public Vector3 Velocity
        {
            get
            {
                var body = Body;
                if (body != null) return body.velocity;
                return _velocity + _owner.fixedDurationVelocity;
            }
        }

        /// <summary>
        /// The velocity in game time: the velocity times the time scale.
        /// </summary>
        public Vector3 VelocityScaled => Velocity * Time.timeScale;

        /// <summary>
        /// Where the object will be after the next physics step.
        /// </summary>
        public Vector3 NextPosition => ObjectPosition + Velocity * Time.fixedDeltaTime;

        /// <summary>
        /// The centre of the orbit: the spatial parent's position, or the origin.
        /// </summary>
        public Vector3 gravityCoG => _owner.spatialParent != null ? _owner.spatialParent.transform.position : Vector3.zero;

        public void SetPosition(Vector3 position)
        {
            _owner.transform.position = position;
        }

        public void SetRotation(Quaternion rotation)
        {
            _owner.transform.rotation = rotation;
        }

        public void SetVelocity(Vector3 velocity)
        {
            _velocity = velocity;
            var body = Body;
            if (body != null) body.velocity = velocity;
        }
    }
}

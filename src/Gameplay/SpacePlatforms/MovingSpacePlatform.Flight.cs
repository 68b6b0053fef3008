using Photon.Pun;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The flight model values a ship engine drives the platform with, and the platform's
    /// identity and visible root.
    /// </summary>
    public partial class MovingSpacePlatform
    {
        /// <summary>
        /// True while the platform's motion comes from the network rather than a local engine.
        /// </summary>
        public bool isNetworkedObject = true;

        public float specialEffectScaleX = 1f;
        public float specialEffectScaleY = 1f;
        public float specialEffectScaleZ = 1f;

        /// <summary>
        /// How strongly the visible ship tilts into turns.
        /// </summary>
        public float visualTiltScaler = 1f;

        /// <summary>
        /// Highest speed along each local axis that thrust accelerates to.
        /// </summary>
        public Vector3 maximumVelocity = new Vector3(20f, 20f, 20f);

        /// <summary>
        /// Highest turn rate around each local axis that torque accelerates to.
        /// </summary>
        public Vector3 maximumAngularVelocity = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Divides thrust; zero or less means no damping.
        /// </summary>
        public float positionalInertia = 1f;

        /// <summary>
        /// Divides torque; zero or less means no damping.
        /// </summary>
        public float rotationalInertia = 1f;

        public ForceMode ForceMode = ForceMode.Force;

        /// <summary>
        /// The thrust and torque last applied by the engine.
        /// </summary>
        public Vector3 linearThrust;
        public Vector3 rotateThrust;

        /// <summary>
        /// The velocity in the platform's own axes.
        /// </summary>
        public Vector3 currentVelocity => Velocity;

        public Vector3 currentAngularVelocity => AngularVelocity;

        /// <summary>
        /// What kind of platform this is: a player's ship, a group or an asteroid.
        /// </summary>
        public PlatformType platformType = PlatformType.PLAYER;

        /// <summary>
        /// The collisions switched between this platform and others it meets.
        /// </summary>
        public readonly PlatformCollisionHandler collisionHandler = new PlatformCollisionHandler();

        /// <summary>
        /// The platform's speed.
        /// </summary>
        public float Speed => Velocity.magnitude;

        /// <summary>
        /// True on the client that owns the platform, which settles its side of a collision.
        /// </summary>
        public bool ShouldOwnOtherPlatform
        {
            get
            {
                PhotonView view = GetComponent<PhotonView>();
                return view == null || view.IsMine;
            }
        }

        /// <summary>
        /// The world velocity held within the platform's maximum speed along each of its axes.
        /// </summary>
        public Vector3 ConstrainToPlatform(Vector3 worldVelocity)
        {
            Vector3 local = transform.InverseTransformDirection(worldVelocity);
            local = new Vector3(
                Mathf.Clamp(local.x, -maximumVelocity.x, maximumVelocity.x),
                Mathf.Clamp(local.y, -maximumVelocity.y, maximumVelocity.y),
                Mathf.Clamp(local.z, -maximumVelocity.z, maximumVelocity.z));
            return transform.TransformDirection(local);
        }

        /// <summary>
        /// The visible part of the platform, which follows the simulated body.
        /// </summary>
        public GameObject VisualRoot => gameObject;

        /// <summary>
        /// The id that names this platform on every client: its network view id, or for a platform
        /// without one its instance id.
        /// </summary>
        public int GetPersistantID()
        {
            PhotonView view = GetComponent<PhotonView>();
            return view != null ? view.ViewID : GetInstanceID();
        }
    }
}

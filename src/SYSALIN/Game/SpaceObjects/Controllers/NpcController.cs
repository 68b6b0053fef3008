using SYSALIN.Network;
using SYSALIN.Space;
using Photon.Pun;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    /// <summary>
    /// Base class that finds the controlled orbit object of type T on the same GameObject.
    /// </summary>
    public abstract class NpcController<T> : MonoBehaviourPunCallbacks where T : OrbitObject {
        public readonly AutoUnsubscribeCollection _listeners = new();
        public T _orbitObject;

        public T OrbitObject {
            get => _orbitObject;
            set => _orbitObject = value;
        }

        /// <summary>
        /// The controlled object, under the names the space-object controllers use.
        /// </summary>
        public T SpaceObject => OrbitObject;

        public T Space => OrbitObject;

        /// <summary>
        /// Where the controlled object is (this object's position when none is found).
        /// </summary>
        public UnityEngine.Vector3 Position => OrbitObject != null ? OrbitObject.Position : transform.position;

        public bool IsMine => photonView != null && photonView.IsMine;

        public Photon.Pun.PhotonView PV => photonView;

        public NetHook NetHook => NetHook.Instance;

        /// <summary>
        /// The body of the controlled object (this object's when none is found).
        /// </summary>
        public UnityEngine.Rigidbody Rigidbody => OrbitObject != null ? OrbitObject.GetComponent<UnityEngine.Rigidbody>() : GetComponent<UnityEngine.Rigidbody>();

        /// <summary>
        /// The orbit system the controlled object moves in; null without one.
        /// </summary>
        public OrbitSystemLogic OrbitSystem => OrbitObject != null ? OrbitObject.OrbitLogic.System : null;

        /// <summary>
        /// The length of one physics step of the scene, in seconds.
        /// </summary>
        public float sceneRouteRunnerFixedTimestep => UnityEngine.Time.fixedDeltaTime;

        /// <summary>
        /// Seconds between two decisions of the controller.
        /// </summary>
        public float ThoughtInterval = 0.5f;

        /// <summary>
        /// The transform of the controlled object (this one's when none is found).
        /// </summary>
        public UnityEngine.Transform Root => OrbitObject != null ? OrbitObject.transform : transform;

        public virtual void Awake() { OrbitObject = GetComponent<T>(); }

        public virtual void Start() {
            // Check if it's the server or the single player instance
            if (photonView.IsMine) _listeners.Add(OrbitObject.Driver.WaypointReachedEvent, npcShipMover => npcShipMover.ClearCommand());
        }

        /// <summary>
        /// Removes the listeners added in Start so they do not outlive this object.
        /// </summary>
        public virtual void OnDestroy() { _listeners.Clear(); }
    }
}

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

/*
 * Defines the state machine that every build job on a socket runs. A process is always in one
 * ConstructionState. SetState records a new state and calls the matching Enter hook, and Run,
 * driven each frame by the owning controller, calls the matching Run hook. Subclasses override
 * only the hooks they need, and the defaults do nothing. The fields hold what the controller sends
 * over the network for each process: requester, socket, state and accumulated timer. BuildType
 * names the kind of job.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Client.UI;
using SYSALIN.Profile;
using SYSALIN.Ship.Object;
using Gameplay.Carryables;
using Opsive.UltimateCharacterController.Movement;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Sent over the network as its integer value, so the order of members decides what other
    /// clients decode.
    /// </summary>
    public enum BuildType
    {
        Create,
        Upgrade,
        Deconstruct,
        Construct,
    }

    public abstract partial class BuildProcess : IPunObservable
    {
        /// <summary>
        /// Holds the result that a subclass builds when entering completion. The next RunComplete
        /// applies it and then clears it, so it is applied only once.
        /// </summary>
        public ConstructResult previousResult = null;
        public readonly BuildProcessController _processController;

        /// <summary>
        /// Photon actor number of the requesting player; subclasses also use its parity to scale
        /// their working speed.
        /// </summary>
        public int _requesterActorId;

        public BuildSocket _socket; 

        public ConstructionState _constructionState; 

        /// <summary>
        /// Seconds accumulated by the Run hooks. SetState never resets it, so every state's
        /// threshold is compared with time counted since the process began.
        /// </summary>
        public float _stateTimer;
        
        public int _id;

        public abstract BuildType Type
        {
            get;
        }
        
        public BuildProcessController ProcessController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._processController;
        }
        
        public int RequesterActorId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._requesterActorId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._requesterActorId = value;
        }
        
        public BuildSocket Socket
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._socket;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._socket = value;
        }
        
        public ConstructionState ConstructionState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._constructionState;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._constructionState = value;
        }
        
        public float StateTimer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._stateTimer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._stateTimer = value;
        }
        
        /// <summary>
        /// Resolved from the actor number on every read rather than cached.
        /// </summary>
        public Photon.Realtime.Player PhotonPlayer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CGGameManager.GetPlayerOrNull(this._requesterActorId);
        }
        
        public int Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._id;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._id = value;
        }

        /// <summary>
        /// The state is stored before the Enter hook runs, so a hook that finishes the process or
        /// changes state again sees the new value. Setting the current state again reruns its Enter
        /// hook, and states without a case only store the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetState(ConstructionState state)
        {
            this.ConstructionState = state;
            switch (this.ConstructionState)
            {
                case ConstructionState.Waiting:
                    this.EnterWaiting();
                    break;
                case ConstructionState.Working:
                    this.EnterWorking();
                    break;
                case ConstructionState.Completing:
                    this.EnterComplete();
                    break;
            }
        }
        
        /// <summary>
        /// Called once per frame per process by the controller's Update; a state with no case does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run()
        {
            switch (this.ConstructionState)
            {
                case ConstructionState.Waiting:
                    this.RunWaiting();
                    break;
                case ConstructionState.Working:
                    this.RunWorking();
                    break;
                case ConstructionState.Completing:
                    this.RunComplete();
                    break;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EnterWaiting()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EnterWorking()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EnterComplete()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RunWaiting()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RunWorking()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RunComplete()
        {
        }
        
        /// <summary>
        /// A null socket is ignored. Otherwise the given socket and, through
        /// TrySetAssociatedBuildSocketState, the socket linked to it both take the same state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSocketStates(BuildSocket targetSocket, SocketState state)
        {
            // Set target opposite module buildSocket only
            if (targetSocket is not null)
            {
                // target socket
                targetSocket.State = state;
                // associated build buildSocket
                targetSocket.TrySetAssociatedBuildSocketState(state);
            }
        }

        /// <summary>
        /// Hook for subclass payload. The controller calls it right after writing or reading each
        /// process's common fields, so a subclass's reads must consume exactly what its writes
        /// produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}

/*
 * Drives building a new module from a build box on a socket. Waiting marks the sockets as Building
 * and, after the minimum wait, freezes the box. Working removes the box's networked item and
 * counts toward the socket module's construction duration. Completing builds a one-entry result,
 * applies it on the next frame and lingers before asking the controller to finish. Over the
 * network the process adds only the box's item-view identifier, which readers use to find and
 * freeze their own copy of the box.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Client.UI;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Modules;
using SYSALIN.Game;
using SYSALIN.Profile;
using Gameplay.Carryables;
using Opsive.UltimateCharacterController.Movement;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class ConstructionProcess : BuildProcess
    {
        /// <summary>
        /// Null when the process was recreated from the stream and no payload named a box, or when
        /// the named item was not found.
        /// </summary>
        public BuildBox _buildBox; // buildbox in progress

        public BuildBox BuildBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._buildBox;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._buildBox = value;
        }

        /** Returns the type of BuildProcess this is. */
        public override BuildType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BuildType.Create;
        }
        
        /**
         * Transitions this create process to the waiting state.
         * Waiting is the typical entry state for a create process (it is eventually transferred to work state).
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterWaiting() => SetSocketStates(this.Socket, SocketState.Building);

        /** Transfers a create process to the Work state after a short wait process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWaiting()
        {
            // Example: at 60 frames per second the timer first exceeds 1 second on about the 61st
            // frame, and the state switches then.
            this.StateTimer += UnityEngine.Time.deltaTime;
            if (this.StateTimer <= BuildProcessController.MIN_CONSTRUCT_WAIT_DURATION)
                return;

            if (this._buildBox is not null)
            {
                // Zero weight and a kinematic body keep physics from moving the box while it is
                // consumed.
                this._buildBox.Weight = 0f;
                UnityEngine.Rigidbody rigidbody = this._buildBox.GetComponent<UnityEngine.Rigidbody>();
                rigidbody.isKinematic = true;
            }

            this.SetState(ConstructionState.Working);
        }

        /** Enters the work state at the beginning of a create process. 
         * Work is spun after the process has transferred from wait state, indicating construction is taking place. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterWorking()
        {
            if (this._buildBox is not null)
            {
                // The networked item is destroyed through its item view, then the BuildBox
                // component is removed from its object.
                this._buildBox._itemView.NetworkDestroy();
                UnityEngine.Object.Destroy(this._buildBox);
            }
        }

        /** Runs the create process, watching times passed in the current state and transitioning inbetween states accordingly. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWorking()
        {
            // The requester's actor number sets the speed. An even number gives 1 − 1.5 × (0 −
            // 0.5) = 1.75 times the frame time, and an odd one 1 − 1.5 × (1 − 0.5) = 0.25 times.
            // Example: with a 0.02 s frame, even requesters add 0.035 s and odd ones 0.005 s.
            float deltaTime = UnityEngine.Time.deltaTime - 1.5f * ((float) this.RequesterActorId % 2.0f - 0.5f) * UnityEngine.Time.deltaTime;

            this.StateTimer += deltaTime;

            // The timer was not reset on entering Working, so the wait already counted is part of
            // this comparison.
            if (this.StateTimer <= Socket.Module.ConstructionDuration)
                return;

            // Completing is entered first, so EnterComplete runs before the sockets are set to
            // Occupied.
            this.SetState(ConstructionState.Completing);
            
            // Set socket's assigned module state if not already done
            if(ProcessController.IsWorkingOnSocket(Socket))
                SetSocketStates(Socket, SocketState.Occupied);
        }
        
        /** Enters the complete state at the end of a create process. 
         * Any cleanup before the destruction of this create process will occur at this time. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterComplete()
        {
            // Builds the one-module result that the next RunComplete applies, then sends the
            // requesting player the "construct" message.
            this.previousResult = new ConstructResult();
            this.previousResult.results = new ModuleResult[1];
            this.previousResult.ResultCount = 1;
            CGGameManager.SendMessage(CGGameManager.GetPlayer(this.RequesterActorId), "construct");
        }

        /** Runs the create process after it has been removed from the queue, and will process the applied results until empty before destroying the process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunComplete()
        {
            // Applied only on the first call; clearing the field keeps later frames from applying
            // it again.
            if (this.previousResult != null)
            {
                this.previousResult.Apply();
                this.previousResult = default;
            }
            
            float completeDuration = BuildProcessController.POST_CONSTRUCT_DURATION;
            if (this._buildBox is not null)
            {
                // Holding a box doubles the linger limit: 3.25 × 2 = 6.5 seconds instead of 3.25.
                completeDuration *= 2f;
                this._buildBox.Destroy(BuildBox.BuildBoxDestroyType.Construct);
            }
            
            this.StateTimer += UnityEngine.Time.deltaTime;
            
            // The timer continues from the earlier states, so a process whose work already carried
            // the timer past this limit finishes on its first RunComplete.
            if (this.StateTimer <= completeDuration)
                return;
            
            this.ProcessController.FinishProcess(this);
        }

        #region Photon Network Serialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Writes one string, the box's serialized item view or an empty string when there is
            // no box; the reader below consumes exactly that one string.
            if (stream.IsWriting)
            {
                // 
                // Writing Priority Stream
                // ↓
                // 
                
                stream.SendNext(this._buildBox is null ? "" : this._buildBox._itemView.Serialize());
                
            }
            else
            {
                // 
                // Reading Priority Stream
                // ↓
                // 

                string payload = (string) stream.ReceiveNext();

                // An empty string means no box. Otherwise local item views are searched by unique
                // ID, and the item is adopted only if its referenced type is BuildBox or derives
                // from it.
                if (payload != "")
                {
                    ItemView itemView = LocalRPCToGlobalRefs.ItemViews.Find(i => i.SerializedUniqueID == payload);
                    
                    if (itemView is not null && typeof (BuildBox).IsAssignableFrom(itemView.ReferenceType))
                    {
                        // Frozen the same way as in RunWaiting, so physics does not move the box
                        // on receiving clients.
                        this._buildBox = (BuildBox) itemView.Component;
                        this._buildBox.Weight = 0f;
                        UnityEngine.Rigidbody rigidbody = (this._buildBox.GetComponent<UnityEngine.Rigidbody>());
                        rigidbody.isKinematic = true;
                    }
                }
                
            }
        }

        #endregion
    }
}

/*
 * Drives taking a module off its socket. After the minimum wait, Working ends the process at once
 * when the module is missing or its rule forbids deconstruction at the shop. Otherwise it may
 * spawn a build box where the module stood, then destroys the module. A short timed phase leads to
 * Completing, which records a one-entry result for the socket's module and build mode, applies it
 * on the next frame and finishes. The module and the created box travel over the network as two
 * strings, each empty when absent.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Modules;
using SYSALIN.Game;
using SYSALIN.Profile;
using Gameplay.Carryables;
using Opsive.Shared.Game;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Movement;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class DeconstructionProcess : BuildProcess
    {
        /// <summary>
        /// Box spawned in the module's place when its rule does not recoup the construction cost;
        /// readers fill it from the stream.
        /// </summary>
        public BuildBox _createdBuildBox;
        /// <summary>
        /// Null for processes recreated from the stream until a payload supplies it; EnterWorking
        /// treats null as a reason to finish.
        /// </summary>
        public CellModule _module;

        public CellModule Module
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._module;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._module = value;
        }
        
        /** Returns the type of BuildProcess this is. */
        public override BuildType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BuildType.Deconstruct;
        }
        
        /** Transfers a deconstruct process to the Work state after a short wait process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWaiting()
        {
            // Same one-second wait as the other processes; Working starts with that time already
            // on the timer.
            this.StateTimer += UnityEngine.Time.deltaTime;

            if (this.StateTimer <= BuildProcessController.MIN_CONSTRUCT_WAIT_DURATION)
                return;

            this.SetState(ConstructionState.Working);
        }

        /** Enters the work state at the beginning of a deconstruct process. 
            Work is spun after the process has transferred from wait state, indicating deconstruction is taking place. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterWorking()
        {
            // Finishing only queues the process for removal at the end of the controller's Update.
            if (Module is null)
            {
                // cancel deconstruct, module does not exist already or has been destroyed (module missing)
                ProcessController.FinishProcess(this);
                return;
            }

            // When the rule disallows deconstruction at the shop, the module stays in place and
            // the process ends without a result.
            if (!Module.DeconstructionRule.DeconstructionAllowedAtShop)
            {
                ProcessController.FinishProcess(this);
                return;
            }
            
            // Simulates cost
            if (!Module.DeconstructionRule.RecoupsConstructionCost)
            {
                // Only modules that do not recoup their cost leave a new build box behind. The box
                // is marked Tradable when the socket's ship is a NonPlayerShip.
                BuildBox buildBox = BuildBox.GetNewBuildBox();
                
                if(Socket.Ship is NonPlayerShip)
                    buildBox._itemView.SetTrait<Tradable>();
                
                // The box's type data copies the module's player type, view and socket references,
                // with the socket's build mode and its trait index as text; the fourth value is
                // passed as null.
                buildBox.TypeId.SetValue(
                    Module.TypeId.playerType, 
                    Socket.BuildMode, 
                    Socket.TraitIndexInShip.ToString(), 
                    null,
                    Module.TypeId.cellModuleView.ViewID, 
                    Module.TypeId.connectedCellModule,
                    Module.TypeId.buildSocketViewID,
                    Module.TypeId.buildSocketQuery
                );
            
                // position buildbox on socket, reparent to shop root
                buildBox.transform.position = Socket.transform.position;
                buildBox.transform.rotation = Socket.transform.rotation;
                // The box is placed on the socket first, then reparented to the ship while keeping
                // its world pose. Without a ship its parent is left as created.
                if (Socket.Ship is not null)
                {
                    buildBox.transform.SetParent(Socket.Ship.gameObject.transform, true);
                }
            
                // finally update the buildbox price
                buildBox.TypeId.TryGet(out TypeId typeId);
                CellModule cellModule = Module;
                // The recoup flag passed here is always false on this path, since the block runs
                // only when the cost is not recouped; the recoup ratio goes along with it.
                buildBox.TypeId.UpdatePriceFlag(typeId.playerType, typeId.moduleId, typeId.hullId,
                    typeId.buildMode, cellModule.DeconstructionRule.RecoupsConstructionCost,
                    cellModule.DeconstructionRule.RecoupRatio);
                
                this._createdBuildBox = buildBox;
            }
            if (this.Module is not null)
            {
                // The module's view is removed through DestroyView before its game object is
                // destroyed.
                this.Module.DestroyView();
                UnityEngine.Object.Destroy(this.Module.gameObject);
            }
        }

        /** Runs the deconstruct process, watching times passed in the current state and transitioning inbetween states accordingly. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWorking()
        {
            // Even requester actor numbers advance by 1.75 times the frame time, odd ones by 0.25
            // times. When Working was reached from RunWaiting the timer already exceeds 1 second,
            // so the 0.15 threshold is passed on the first call.
            this.StateTimer += UnityEngine.Time.deltaTime - 1.5f * ((float) (this.RequesterActorId % 2) - 0.5f) * UnityEngine.Time.deltaTime;
            
            if ((double) this.StateTimer <= 0.150000005960464)
                return;
            
            this.SetState(ConstructionState.Completing);
        }

        /** Enters the complete state at the end of a deconstruct process. 
            Any cleanup before the destruction of this deconstruct process will occur at this time. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterComplete()
        {
            this.previousResult = new ConstructResult();
            this.previousResult.results = new ModuleResult[1];
            this.previousResult.ResultCount = 1;
            // The type index comes from the socket's current Module, not from this process's
            // Module field.
            this.previousResult.results[0] = new ModuleResult(this.Socket.Module.TypeIndex, (int) this.Socket.BuildMode, -1);
            
            
            CGGameManager.SendMessage(CGGameManager.GetPlayer(this.RequesterActorId), "deconstruct");
        }

        /** Runs the deconstruct process after it has been removed from the queue,
            and will process the applied results until empty before destroying the process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunComplete()
        {
            // A pending result means this is the first call, and the limit is 0.1 seconds. On
            // later calls the result has been cleared and the limit is POST_DECONSTRUCT_DURATION,
            // 3.25 seconds, compared with the timer counted since the process began.
            float time = this.previousResult is null
                ? BuildProcessController.POST_DECONSTRUCT_DURATION
                : 0.1f;
            
            if (this.previousResult is not null)
            {
                this.previousResult.Apply();
                this.previousResult = default;
            }

            this.StateTimer += UnityEngine.Time.deltaTime;
            if (this.StateTimer <= time)
                return;

            this.ProcessController.FinishProcess(this);
        }

        #region Serialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Writes two strings in order, the module and then the created box, each empty when
            // absent; the reader below reads them in the same order.
            if (stream.IsWriting)
            {

                // 
                // Writing Priority Stream
                // ↓
                // 
                
                stream.SendNext(this.Module is null ? "" : this.Module.Serialize());
                
                stream.SendNext(this._createdBuildBox is null ? "" : this._createdBuildBox._itemView.Serialize());
                
            }
            else
            {
                // 
                // Reading Priority Stream
                // ↓
                // 

                string serializedModule = (string) stream.ReceiveNext();
                if (serializedModule != "")
                {
                    // A non-empty module string is turned back into a game object. Its CellModule
                    // becomes this process's module, is reset to the local origin with identity
                    // rotation, and is deactivated.
                    this.Module = serializedModule.ToGameObject().GetComponent<CellModule>();
                    this.Module.transform.localPosition = Vector3.zero;
                    this.Module.transform.rotation = Quaternion.identity;
                    this.Module.gameObject.SetActive(false);
                }

                string payload = (string) stream.ReceiveNext();
                
                if (payload != "")
                {
                    // The created box is matched among local item views by unique ID and kept only
                    // if its type is BuildBox or derived from it; unlike construction, it is not
                    // frozen.
                    ItemView itemView = LocalRPCToGlobalRefs.ItemViews.Find(i => i.SerializedUniqueID == payload);
                    
                    if (itemView is not null && typeof (BuildBox).IsAssignableFrom(itemView.ReferenceType))
                    {
                        this._createdBuildBox = (BuildBox) itemView.Component;
                    }
                }
            }
        }

        #endregion
    }
}

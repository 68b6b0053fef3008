/*
 * Drives replacing a module on its socket. It follows the same states as deconstruction: a
 * one-second wait, then Working removes the current module or ends at once when none is set. A
 * short timed phase leads to Completing, which records a one-entry result for the socket's module
 * and build mode, applies it on the next frame and lingers before finishing. Nothing beyond the
 * common fields is streamed, so readers recreate the process with a module the controller looks
 * up.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Objects;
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

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class UpgradeProcess : BuildProcess
    {
        /// <summary>
        /// Set by the upgrade RPC from the module's view ID, or on readers from requester, socket
        /// and build mode.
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
            get => BuildType.Upgrade;
        }

        /** Transfers an upgrade process to the Work state after a short wait process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWaiting()
        {
            this.StateTimer += UnityEngine.Time.deltaTime;

            if (this.StateTimer <= BuildProcessController.MIN_CONSTRUCT_WAIT_DURATION) 
                return;

            this.SetState(ConstructionState.Working);
        }

        /** Enters the work state at the beginning of an upgrade process. 
            Work is spun after the process has transferred from wait state, indicating upgrading is taking place. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterWorking()
        {
            // Without a module the process ends before any result is built; removal happens at the
            // end of the controller's Update.
            if (Module is null)
            {
                // cancel upgrade, module does not exist already or has been destroyed (module missing)
                ProcessController.FinishProcess(this);
                return;
            }

            if (this.Module is not null)
            {
                // The old module's view and object are removed; EnterComplete later reads the
                // socket's own Module for the result.
                this.Module.DestroyView();
                UnityEngine.Object.Destroy(this.Module.gameObject);
            }
        }

        /** Runs the upgrade process, watching times passed in the current state and transitioning inbetween states accordingly. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunWorking()
        {
            // Even requester actor numbers add 1.75 times the frame time, odd ones 0.25 times.
            // Coming from Waiting, the timer already exceeds 0.15, so the state moves on during
            // the first call.
            this.StateTimer += UnityEngine.Time.deltaTime - 1.5f * ((float) this.RequesterActorId % 2.0f - 0.5f) * UnityEngine.Time.deltaTime;
            if ((double) this.StateTimer <= 0.150000005960464)
                return;
            this.SetState(ConstructionState.Completing);
        }

        /** Enters the complete state at the end of an upgrade process. 
            Any cleanup before the destruction of this upgrade process will occur at this time. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterComplete()
        {
            this.previousResult = new ConstructResult();
            this.previousResult.results = new ModuleResult[1];
            this.previousResult.ResultCount = 1;
            // Same layout as the deconstruction result, except the last value is 1 where
            // deconstruction passes −1.
            this.previousResult.results[0] = new ModuleResult(this.Socket.Module.TypeIndex, (int) this.Socket.BuildMode, 1);
            
            CGGameManager.SendMessage(CGGameManager.GetPlayer(this.RequesterActorId), "upgrade");
        }

        /** Runs the upgrade process after it has been removed from the queue, and will process the applied results until empty before destroying the process. */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RunComplete()
        {
            // The first call applies the pending result with a 0.1 second limit. Later calls use
            // POST_CONSTRUCT_DURATION, 3.25 seconds, against the timer kept since the process
            // began.
            float time = this.previousResult is null ? BuildProcessController.POST_CONSTRUCT_DURATION : 0.1f;
            if (this.previousResult is not null)
            {
                this.previousResult.Apply();
                this.previousResult = default;
            }

            this.StateTimer += UnityEngine.Time.deltaTime;
            if ((double) this.StateTimer <= time)
                return;
            this.ProcessController.FinishProcess(this);
        }
        
        #region Photon-serialization

        /// <summary>
        /// Writes and reads nothing, so an upgrade entry in the controller's stream holds only the
        /// common fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        #endregion
    }
}

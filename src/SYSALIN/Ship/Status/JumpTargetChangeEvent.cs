/*
 * Reports changes to the local player ship's jump target, including cancelled jumps. Setup
 * connects the two channels named by the local ship's void jump system, JumpChangeInProgress and
 * VoidJumpCanceled, on the view bus for an individual client and the model bus otherwise. A cancel
 * is forwarded to the same handler as a null sector.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class JumpTargetChangeEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public bool triggerOnInterdiction;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            if (CG_Client.IsIndividualClient)
            {
                // Setup reads PlayerControlledShip.LocalPlayerShip directly, so the local ship
                // must exist before this runs.
                vb.Connect<GameSessionSector>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.JumpChangeInProgress, OnSectorTargetChange);
                vb.Connect<PlayerControlledShip>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.VoidJumpCanceled, _ => OnSectorTargetChange(null));
            }
            else
            {
                mb.Connect<GameSessionSector>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.JumpChangeInProgress, OnSectorTargetChange);
                mb.Connect<PlayerControlledShip>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.VoidJumpCanceled, _ => OnSectorTargetChange(null));
            }
        }

        public void OnSectorTargetChange(GameSessionSector sector)
        {
            // With triggerOnInterdiction set, only changes for which OnJumpInterdictedCheck
            // returns true are checked; without it every change is, and the sector argument is
            // never read.
            if (triggerOnInterdiction && shipStatus.OnJumpInterdictedCheck())
                CheckState(CheckResult.CheckTrue);
            else if (!triggerOnInterdiction)
                CheckState(CheckResult.CheckTrue);
        }
    }
}

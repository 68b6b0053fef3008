/*
 * Reports when the local player ship's exit vector flag changes to the configured value. Setup
 * connects the channel named after ExitVectorSet on the model bus, or the view bus for an
 * individual client, and each change passes whether isSet equals IsSet.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class PlayerShipExitVectorSetEvent : AbstractShipStatusEvent
    {
        public bool IsSet;
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                // nameof yields the bare member name "ExitVectorSet" at compile time, so
                // LocalPlayerShip is not evaluated here.
                mb.Connect<bool>(nameof(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.ExitVectorSet), OnVoidJumpVectorSet);
                return;
            }
            
            vb.Connect<bool>(nameof(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.ExitVectorSet), OnVoidJumpVectorSet);
        }

        public void OnVoidJumpVectorSet(bool isSet)
        {
            CheckState(isSet == IsSet, CheckResult.CheckTrue);
        }
    }
}

using System;
using SYSALIN.Client;
using SYSALIN.Network;
using Code;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class IncomingProximityMineEvent : AbstractShipStatusEvent
    {
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            // Both branches subscribe on the local player ship, which must already exist when
            // Setup runs.
            if (CG_Client.IsIndividualClient)
                PlayerControlledShip.LocalPlayerShip.Subscribe("", vb.PassThroughEvent<IProximityMine>(OnProximityMineTargetPlayership));
            else
                PlayerControlledShip.LocalPlayerShip.Subscribe("", mb.PassThroughEvent<IProximityMine>(OnProximityMineTargetPlayership));
        }

        public void OnProximityMineTargetPlayership(IProximityMine mine)
        {
            // Only mines attached to the local player ship count.
            if (mine.AttachedObject != PlayerControlledShip.LocalPlayerShip)
                return;
            
            CheckState(CheckResult.CheckTrue);
        }
    }
}

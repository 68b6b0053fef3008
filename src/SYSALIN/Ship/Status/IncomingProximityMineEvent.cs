/*
 * Reports proximity mines aimed at the local player ship. Setup listens on the model bus's
 * targeting channel; the handler ignores a mine attached to any other object and checks CheckTrue
 * otherwise.
 */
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
            // Mines that target the player ship arrive on the model bus's channel.
            mb.OnProximityMineTargetPlayership.Listen(OnProximityMineTargetPlayership, _listeners);
        }

        public void OnProximityMineTargetPlayership(IProximityMine mine)
        {
            if (mine.AttachedObject != PlayerControlledShip.LocalPlayerShip)
                return;
            
            CheckState(CheckResult.CheckTrue);
        }
    }
}

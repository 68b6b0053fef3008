/*
 * Fires on each communications update whenever the own ship's communication state differs from the
 * configured value.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [Obsolete("Obsolete/Deprecated/Do not use")]
    public class CommunicationsEvent : AbstractShipStatusEvent
    {
        /// <summary>
        /// False makes it fire while communication is present; true makes it fire while
        /// communication is absent.
        /// </summary>
        public bool communicationsAlreadyPresent = false;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            mb.CommunicationsUpdated.Listen(OnCommunicationsUpdated, _listeners);
            base.Setup(mb, vb);
        }

        public void OnCommunicationsUpdated()
        {
            if (OwnShip.CommMO.HasCommunication == communicationsAlreadyPresent)
                return;

            Fire();
        }
    }
}

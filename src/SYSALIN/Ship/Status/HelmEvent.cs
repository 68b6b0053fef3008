/*
 * Reports helm flight messages whose ImpulseJumpOutcome equals mode. Setup listens on the model
 * bus channel and registers the listener in _listeners. On an individual client each matching
 * message is checked with CheckTrue for both results; otherwise it is checked only when the local
 * player ship differs from the controller that owns this status, and that case also logs a warning
 * with the values involved.
 */
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Code;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class HelmEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public ImpulseJumpOutcome mode;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            // The helm flight message arrives on the model bus's helm flight channel.
            mb.OnHelmFlightMessage.Listen(OnHelmFlightMessage, _listeners);
        }

        public void OnHelmFlightMessage(Player p, ImpulseJumpOutcome h)
        {
            if (h != mode) return;
            
            if (CG_Client.IsIndividualClient)
                CheckState(CheckResult.CheckTrue, CheckResult.CheckTrue, true);
            else if (PlayerControlledShip.LocalPlayerShip != shipStatus.OwnerShipController)
            {
                // When the local player ship is this status's own ship, neither a log nor a check
                // happens.
                Debug.LogWarning($"guh; {PlayerControlledShip.LocalPlayerShip} {shipStatus.OwnerShipController} {CG_Client.IsServer} {CG_Client.IsIndividualClient}");
                CheckState(CheckResult.CheckTrue);
            }
        }
    }
}

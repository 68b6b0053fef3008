/*
 * Base for the last approach before leaving: holds the jump drive on for 9000 ms from a shared
 * start stamp, then turns it off and moves to spinningDown. The stamp is kept as text in
 * jumpSequencing.ActionParameter, and WorldEventStatus says whether a countdown is already
 * running. Subclasses differ only in OnExit, and signals are ignored.
 */
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public abstract class VoidJumpApproachingExitGame : VoidJumpState
    {
        public const int TRANSITION_TIME_MS = 9000;

        public int enterTimestamp;

        public override void OnEnter(VoidJumpState previousState)
        {
            // bool.Parse and int.Parse throw if either stored text is not a valid value of its
            // type.
            bool inCountdownState = bool.Parse(voidJumpSystem.jumpSequencing.WorldEventStatus.Value);
            int countdownTimestamp = int.Parse(voidJumpSystem.jumpSequencing.ActionParameter.Value);

            // Coming back from voidJump reuses the stored countdown; if 9000 ms or more have
            // already passed, it goes straight to spinningDown.
            if (previousState == voidJumpSystem.voidJump)
            {
                enterTimestamp = countdownTimestamp;

                long currentTime = PhotonNetwork.ServerTimestamp;
                long timeSinceCountdownStarted = currentTime - countdownTimestamp;

                if (timeSinceCountdownStarted >= TRANSITION_TIME_MS)
                {
                    voidJumpSystem.SetState(voidJumpSystem.spinningDown);
                }
            }
            else
            {
                // A running countdown is adopted; otherwise this client starts one now, writes it
                // back, adds the jump sentence replacement and ensures an arrival alert for the
                // targeted destination.
                if (inCountdownState)
                {
                    enterTimestamp = countdownTimestamp;
                }
                else
                {
                    enterTimestamp = PhotonNetwork.ServerTimestamp;

                    // The time sent in the events are generated from the client, so it's always out of sync up to this point
                    // We have to make sure that this first entry takes on the server time instead; we keep it synchronized afterwards
                    voidJumpSystem.jumpSequencing.ActionParameter.Value = enterTimestamp.ToString();

                    voidJumpSystem.jumpSentenceText.ApplyExtraReplacement("-c0c0c0c0-", $"<space=-1%><font=\"Noto Emoji\">¢</font>");

                    DestinationArrivalAlert arrivalAlert = new DestinationArrivalAlert(voidJumpSystem.jumpSystem, voidJumpSystem.jumpSystem.TargetedDestination);
                    DestinationArrivalAlertsHandler arrivalAlertsHandler = voidJumpSystem.jumpSystem.PlayerHandler.DestinationArrivalAlertsHandler;
                    arrivalAlertsHandler.Ensure(arrivalAlert);
                }
            }
        }

        public override void UpdateState()
        {
            long currentTime = PhotonNetwork.ServerTimestamp;
            // Example: stamp 50000 and now 55000 give 5000, under 9000, so JumpDriveOn is sent
            // unless the lights already show RedJumpState; from 59000 on the drive is switched off
            // and the state ends.
            long timeSinceCountdownStarted = currentTime - enterTimestamp;

            if (timeSinceCountdownStarted < TRANSITION_TIME_MS)
            {
                if (voidJumpSystem.shipLightController.lightingState != ShipLightController.LightingState.RedJumpState)
                {
                    voidJumpSystem.SendControllerSignal(ShipJumpController.ShipJumpSignal.JumpDriveOn);
                }
            }
            else
            {
                voidJumpSystem.SendControllerSignal(ShipJumpController.ShipJumpSignal.JumpDriveOff);
                voidJumpSystem.SetState(voidJumpSystem.spinningDown);
            }
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {

        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            stream.SendNext(enterTimestamp);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            if (stream.ReceiveNext() is int value)
            {
                enterTimestamp = value;
            }
        }

    }
}

/*
 * Places this status's NPC ship when an NPC impulse jump of the configured signature type is being
 * precalculated. Setup connects the handler to the sequencer's NpcImpulseJumperStateChanged
 * channel on the model bus, or the view bus for an individual client. The handler moves the ship
 * along its outward direction from the sector centre, turns it toward the jump destination,
 * immobilises it on the server and checks CheckTrue.
 */
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Network;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class PreImpulseArrivalEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public SignatureType signatureType;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                mb.Connect<VoidJumpInstanceData>(ImpulseJumpSequencer.NpcImpulseJumperStateChanged, OnNpcImpulseJumperStateChanged);
                return;
            }
            
            vb.Connect<VoidJumpInstanceData>(ImpulseJumpSequencer.NpcImpulseJumperStateChanged, OnNpcImpulseJumperStateChanged);
        }

        // BEWARE. BIG ASS PHYSICS SHIT HERE
        public void OnNpcImpulseJumperStateChanged(VoidJumpInstanceData jump)
        {
            // Only the two pre-calculation statuses go on; every other status returns.
            if (jump.Status is not (VoidJumpStatus.PRE_CALCULATED or VoidJumpStatus.PRE_CALCULATION)) return;

            if (jump.Jump.signatureType != signatureType) return;
            
            // Points from sector centre to the ship; a ship sitting exactly on the centre gives a
            // zero vector, so it is then placed on the centre.
            Vector3 dir = (shipStatus.OwnerShip.transform.position - shipStatus.OwnerShip.Sector.SectorCenter).normalized;
            
            // We can just move towards the direction regardless
            // as now we don't care about over correction
            // because the ship rotation will forcibly correct it
            shipStatus.OwnerShip.transform.position = shipStatus.OwnerShip.Sector.SectorCenter + dir * jump.Jump.jumpSequenceDistanceThreshold;
            // The look target is the destination pushed out by breakThroughThreshold along that
            // same direction.
            shipStatus.OwnerShip.transform.LookAt(jump.Jump.jumpDestination + 
                dir * jump.Jump.breakThroughThreshold);

            // Only the server sets IsImmobilized; clients only move and turn the ship.
            if (CG_Client.IsServer) shipStatus.OwnerShipNpcController.movementController.IsImmobilized = true;

            CheckState(CheckResult.CheckTrue);
        }
    }
}

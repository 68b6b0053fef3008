using SYSALIN.Client;
using SYSALIN.Network;
using Code;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [CreateAssetMenu(
        menuName = "ScriptableObjects/ShipStatusEvents/SectorLootTableIndexEvent",
        fileName = "SectorLootTableIndexEvent",
        order = 10)]
    public class SectorLootTableIndexEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public int amountThreshold;
        public bool playedAlreadyInSector;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                mb.Connect<PlayerControlledShip>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.JumpComplete, PlayerShipArrivedToSector);
                // The loot count event is static and is subscribed again on each Setup, so
                // repeated setups add another handler.
                ProSectorLootTable.RemainingItemCountChanged += OnRemainingLootChanged;
                return;
            }
            
            vb.Connect<PlayerControlledShip>(PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.JumpComplete, PlayerShipArrivedToSector);
            ProSectorLootTable.RemainingItemCountChanged += OnRemainingLootChanged;
        }

        public void PlayerShipArrivedToSector(PlayerControlledShip playerShip)
        {
            // Re-arms the trigger after every completed jump, so it fires at most once per sector.
            playedAlreadyInSector = false;
        }

        public void OnRemainingLootChanged(int amountRemaining)
        {
            // Fires the first time remaining loot is at or below the threshold, e.g. threshold 3
            // fires at 3 and stays quiet at 2 and 1.
            if (amountRemaining <= amountThreshold && !playedAlreadyInSector)
            {
                playedAlreadyInSector = true;
                CheckState(CheckResult.CheckTrue);
            }
        }
    }
}

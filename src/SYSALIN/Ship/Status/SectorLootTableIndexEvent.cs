/*
 * Reports once per sector when the remaining loot count drops to a threshold. Sector entry on the
 * local ship's void jump system clears playedAlreadyInSector, and each remaining-loot update on
 * the model bus checks CheckTrue the first time the count is at or below amountThreshold. Both
 * branches of Setup subscribe in the same way.
 */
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
        /// <summary>
        /// Set by the first report and cleared on sector entry; it starts false.
        /// </summary>
        public bool playedAlreadyInSector;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                // The lambda discards the event argument and passes the current local ship, which
                // PlayerShipArrivedToSector does not read.
                PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.OnSectorEnter += _ => PlayerShipArrivedToSector(PlayerControlledShip.LocalPlayerShip);
                // The remaining loot count arrives on the model bus; the sector arrival comes from
                // the ship's jump system and is subscribed again on each Setup.
                mb.OnRemainingSectorLoot.Listen(OnRemainingLootChanged, _listeners);
                return;
            }
            
            PlayerControlledShip.LocalPlayerShip.ControlledVoidJumpSystem.OnSectorEnter += _ => PlayerShipArrivedToSector(PlayerControlledShip.LocalPlayerShip);
            mb.OnRemainingSectorLoot.Listen(OnRemainingLootChanged, _listeners);
        }

        public void PlayerShipArrivedToSector(PlayerControlledShip playerShip)
        {
            playedAlreadyInSector = false;
        }

        public void OnRemainingLootChanged(int amountRemaining)
        {
            // e.g. with threshold 5, counts 7 then 5 report at 5, and a later 3 reports nothing
            // until the next sector entry.
            if (amountRemaining <= amountThreshold && !playedAlreadyInSector)
            {
                playedAlreadyInSector = true;
                CheckState(CheckResult.CheckTrue);
            }
        }
    }
}

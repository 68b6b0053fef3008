using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    /// <summary>
    /// Steers the ship to the first free carryable it has detected and picks it up once within 10
    /// units.
    /// </summary>
    public class CollectStateLogic : AbstractStateLogic {
        public const float CONSUME_COLLECTABLE_DISTANCE = 10f;

        public CarryableObject _carryableToCollect;
        public readonly NpcShipMover shipMover;
        public bool _awareOfCollectable;

        public SpaceCraft SpaceCraft => shipMover.Driver as SpaceCraft;

        /// <summary>
        /// A collect state for the ship the given mover drives.
        /// </summary>
        public CollectStateLogic(NpcShipMover shipMover)
        {
            this.shipMover = shipMover;
        }

        public override void LogicEnter() {
            _carryableToCollect = GetFirstCollectableObject();
            // The awareness flag is set only on entry and gates ShouldChangeToCollect, so nothing
            // is collected unless this state was entered first.
            _awareOfCollectable = _carryableToCollect != null;
        }

        public override void LogicUpdate() {
            if (_carryableToCollect == null) return;

            // Compares the ship's local position with the item's world position.
            if (Vector3.Distance(SpaceCraft.SpaceObject.LocalPosition, _carryableToCollect.transform.position) > CONSUME_COLLECTABLE_DISTANCE) {
                shipMover.SetCommand(MovementMode.MoveTowards, _carryableToCollect.transform.position);
                return;
            }

            // After pickup the reference is cleared and the ship is told to hold its current
            // position, so the next update returns early.
            _carryableToCollect.PickUp(SpaceCraft);
            _carryableToCollect = null;
            shipMover.SetCommand(MovementMode.Waypoint, SpaceCraft.SpaceObject.LocalPosition);
        }

        // This is to prevent the state to be non-active when the enters the CheckForCollectable state,
        // because the logic update is not triggered by the fsm, until the ship is already collecting something.
        public bool ShouldChangeToCollect() => _awareOfCollectable && GetFirstCollectableObject() != null;

        public CarryableObject GetFirstCollectableObject() {
            if (shipMover.Detector.CarryablesCount == 0) return null;
            foreach (CarryableObject carryable in shipMover.Detector.Carryables) {
                // Skips destroyed entries, items already carried and inactive objects; the first
                // remaining one in detector order is returned.
                if (carryable == null || carryable.Carrier != null || carryable.GameObject == null || !carryable.GameObject.activeInHierarchy)
                    continue;
                return carryable;
            }

            return null;
        }
    }
}

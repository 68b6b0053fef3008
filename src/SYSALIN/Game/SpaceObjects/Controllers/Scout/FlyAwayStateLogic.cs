using SYSALIN.Utils.SimpleFsm;
using UnityEngine;
using System.Runtime.CompilerServices;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Represents a state that tells a scout to fly away from the player deliberately.
    /// </summary>
    public partial class FlyAwayStateLogic : AbstractStateLogic
    {
        /// <summary>
        /// How far a ship should try to place itself away from the player when flying away.
        /// </summary>
        public const float SafetyDistance = 1500.0f;

        /// <summary>
        /// The scout controller ownership this state.
        /// </summary>
        public readonly ScoutController scoutController;

        public FlyAwayStateLogic(ScoutController scoutController)
        {
            this.scoutController = scoutController;
        }

        /// <summary>
        /// Current direction that the scout should be opposite to the player in.
        /// </summary>
        public Vector3 directionOppositeToPlayer;

        /// <summary>
        /// When this state entered.
        /// </summary>
        public float logicEnterTime;

        /// <summary>
        /// When this state will be finished and reset back to normal scouting patterns.
        /// </summary>
        public float FlyingAwayTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.flyAwayTimeAfterTrackerPlaced; }
        }

        /// <summary>
        /// The position that represents the player.
        /// </summary>
        public Vector3 PlayerShipPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.PlayerShip.Position; }
        }

        /// <summary>
        /// The position that represents this ship.
        /// </summary>
        public Vector3 ThisShipPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.ThisShip.Position; }
        }

        /// <summary>
        /// Sets the current direction to the opposite direction of which the player currently is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicEnter()
        {
            TurnAwayFromPlayer();
        }

        /// <summary>
        /// Moves this ship away from the player until it is out of range and the flying away time finishes to reset back to normal scouting patterns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicUpdate()
        {
            scoutController.ShipMover.moveSpeed =
                scoutController.ShipMover.originalMoveSpeed;
            // Waypoints are rebuilt on every tick while any waypoints exist or the player is
            // within 1500 units.
            if (scoutController.Waypoints.Length != 0 ||
                Vector3.Distance(scoutController.Position, scoutController.PlayerShip.Position) <
                SafetyDistance)
            {
                scoutController.Waypoints =
                    new Vector3[SYSALIN.Game.SpaceObjects.Controllers.Scout.ScoutController.MIN_RANDOM_WAYPOINTS];
                for (var waypointIndex = 0; waypointIndex < scoutController.Waypoints.Length; waypointIndex++)
                {
                    // Each waypoint lies 1500 units opposite the player plus a random offset
                    // scaled by 1000.
                    scoutController.Waypoints[waypointIndex] =
                        directionOppositeToPlayer * SafetyDistance + scoutController.Position + RandomPointInUnitSphere() * 1000.0f;
                }
            }

            scoutController.ShipMover.MoveShip(scoutController.Position + directionOppositeToPlayer * SafetyDistance);
            // After FlyingAwayTime, the tracker object is destroyed and the reinforcement state is
            // reset so it can run again.
            if (logicEnterTime + FlyingAwayTime < Time.time)
            {
                foreach (var callReinforcementsState in scoutController.fsm.GetAllOfType<CallReinforcementsStateLogic>())
                {
                    UnityEngine.Object.Destroy(scoutController.PlayerTrackingComponent.networkObject.gameObject);
                    callReinforcementsState.nextTimeToSpawnTracker = 0;
                    callReinforcementsState.TrackerPlaced          = false;
                }
            }
        }
    }
}

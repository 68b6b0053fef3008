using SYSALIN.Utils.SimpleFsm;
using System.Runtime.CompilerServices;
using Gameplay.Carryables;
using SYSALIN.Ship.Tracking;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Represents a state that tells a scout to call for reinforcements, placing a beacon down.
    /// </summary>
    public partial class CallReinforcementsStateLogic : AbstractStateLogic
    {
        /// <summary>
        /// Scout that owns this state.
        /// </summary>
        public readonly ScoutController scoutController;

        public CallReinforcementsStateLogic(ScoutController scoutController)
        {
            this.scoutController = scoutController;
        }

        /// <summary>
        /// When this would be finished and reset back to normal scouting patterns.
        /// </summary>
        public float nextTimeToSpawnTracker;

        /// <summary>
        /// Backing field for <see cref="TrackerPlaced"/>.
        /// </summary>
        public bool trackerPlaced;

        /// <summary>
        /// Checks if the tracker has been placed by the scout.
        /// </summary>
        public bool TrackerPlaced
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return trackerPlaced; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { trackerPlaced = value; }
        }

        /// <summary>
        /// When this state has entered preforms starting logic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicEnter()
        {
            // Clearing the waypoint index makes the next FollowWaypoints enter step to index 0.
            HeadForPlayer();
            scoutController.followWaypointsLogic.waypointIndex = -1;
            // Each entry cuts speed by 10%, compounding: 100 becomes 90, then 81.
            scoutController.ShipMover.moveSpeed -= scoutController.ShipMover.moveSpeed * 0.1f;
            // Adds to the old value, so it must be reset to 0 between runs, as FlyAway does, or
            // the delay doubles up.
            nextTimeToSpawnTracker += Time.time + scoutController.timeToSpawnTracker;
        }

        /// <summary>
        /// When updating this state, spawns the tracking beacon once its time has come.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicUpdate()
        {
            // Fires up to 0.1 s before the due time, and only once per placement.
            if(!TrackerPlaced && nextTimeToSpawnTracker - Time.time < 0.1f)
            {
                SpawnTrackingBeacon();
            }
        }

        /// <summary>
        /// Spawns a tracking beacon under the player controlled ship.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SpawnTrackingBeacon()
        {
            // A room object stays in the room independent of the scout's owner.
            var trackingBeacon = PhotonNetwork.InstantiateRoomObject(Resources.TrackerPath,
                scoutController.PlayerShip.Position, Quaternion.identity).GetComponentInChildren<TrackingModule>();
            trackingBeacon.Init();
            scoutController.PlayerTrackingComponent = scoutController.PlayerShip.GameObject.GetComponentInChildren<TrackingComponent>();
            // float.MaxValue keeps the tracking component from expiring on its own.
            scoutController.PlayerTrackingComponent.EndTime = float.MaxValue;
            TrackerPlaced = true;
        }
    }
}

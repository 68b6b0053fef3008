using SYSALIN.Ship.Tracking;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// The work behind the scout's properties and set-up: the player ship it watches, its mover,
    /// its vision and waypoints, and the start of its state machine. Its view observes it, so the
    /// owner's tracker flag reaches the other clients (ScoutControllerPUN).
    /// </summary>
    public partial class ScoutController : Photon.Pun.IPunObservable
    {
        /// <summary>
        /// Whether this instance runs the scout (the owner's); remote copies follow the network.
        /// </summary>
        public bool IsLocal => IsMine;

        private SYSALIN.Space.SpaceObjects.ISpaceCraft GetLocalPlayerShip()
        {
            return SYSALIN.Space.PlayerControlledShip.LocalPlayerShip;
        }

        private NpcShipMover GetShipMover()
        {
            return GetComponent<NpcShipMover>();
        }

        /// <summary>
        /// Opens the vision cone at its widest and nearest, and hands the ship that looks through it.
        /// </summary>
        private SYSALIN.Space.SpaceObjects.ISpaceCraft OpenVisionCone()
        {
            VisualConeAngle = minVisualAngle;
            VisualConeRange = minVisualRange;
            VisualConeActive = true;
            return ThisShip;
        }

        private Vector3[] GenerateInitialWaypoints()
        {
            return GenerateRandomWaypoints();
        }

        /// <summary>
        /// Binds the player ship's tracking component, which the states read.
        /// </summary>
        private void BindPlayerTrackingComponent()
        {
            PlayerTrackingComponent = PlayerShip.GameObject.GetComponentInChildren<TrackingComponent>();
        }

        /// <summary>
        /// Builds and starts the state machine once every component of the scout is awake.
        /// </summary>
        private void StartCore()
        {
            SetupFsm();
        }

        private bool IsPlayerHeardCore()
        {
            return IsWithinSignatureOfPlayer() && RollHearingChance();
        }

        /// <summary>
        /// Between MIN_RANDOM_WAYPOINTS and MAX_RANDOM_WAYPOINTS points around the scout, within the
        /// horizontal and vertical limits.
        /// </summary>
        private Vector3[] GenerateRandomWaypointsCore()
        {
            var result = new Vector3[Random.Range(MIN_RANDOM_WAYPOINTS, MAX_RANDOM_WAYPOINTS + 1)];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = Position + new Vector3(
                    Random.Range(-MAX_RANDOM_HORIZONTAL_WAYPOINT, MAX_RANDOM_HORIZONTAL_WAYPOINT),
                    Random.Range(-MAX_RANDOM_VERTICAL_WAYPOINT, MAX_RANDOM_VERTICAL_WAYPOINT),
                    Random.Range(-MAX_RANDOM_HORIZONTAL_WAYPOINT, MAX_RANDOM_HORIZONTAL_WAYPOINT));
            }
            return result;
        }

        /// <summary>
        /// Whether the waypoint lies within the scout's signature of the player ship.
        /// </summary>
        private bool IsWaypointWithinSignatureOfPlayer(Vector3 waypoint)
        {
            return Vector3.Distance(waypoint, PlayerShip.Position) < ThisShip.Signature;
        }

        /// <summary>
        /// How far the direction points along this scout's forward (the dot product).
        /// </summary>
        public float DirectionVectorToSpaceCraft(Vector3 direction)
        {
            return Vector3.Dot(direction, ThisShip.Transform.forward);
        }
    }
}

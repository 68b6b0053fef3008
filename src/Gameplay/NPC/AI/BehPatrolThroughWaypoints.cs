using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {

	/// <summary>
	/// Visits waypoint objects of one configured type, orbiting each for a while, and always heads
	/// next for the nearest unvisited one. Waypoints are rediscovered on every arrival, so newly
	/// spawned ones join the route.
	/// </summary>
	[Serializable]
	public class BehPatrolThroughWaypoints : BaseBehaviour {

		/// <summary>
		/// The object type bound by the patrol behaviour is used to find waypoints within the world. By scanning for objects of the given type,
		/// and adding new ones to the list of waypoints that haven't been visited yet, BehPatrolThroughWaypoints ensures that new route points can be added op easily.
		/// </summary>
		[SerializeField]
		public CsObjectReference waypointObjectType;

		/// <summary>
		/// Time that NPC should spent orbiting around a waypoint before continuing on to the next one
		/// </summary>
		[SerializeField]
		public int timeToOrbitAroundWaypoint = 5000;

		/// <summary>
		/// If true and route is completed, NPC moves to closest point on the route and starts patrolling from there again
		/// </summary>
		[SerializeField]
		public bool loopPatrolRoute = false;

		/// <summary>
		/// Keeps track of whether the NPC is moving towards a waypoint or whether it's orbiting around it and scanning
		/// </summary>
		public PatrollingPhase currentPatrollingPhase = PatrollingPhase.Travelling;

		/// <summary>
		/// Keeps track of closest distance target has been to the destination of this NPC's move instruction
		/// </summary>
		public float orbitingDistance = 0;

		/// <summary>
		/// A list containing all of the waypoints that have been found yet, but have not been visited
		/// </summary>
		public List<PatrolWaypoint> notVisitedWaypoints = new List<PatrolWaypoint>();

		/// <summary>
		/// A list containing all of the waypoints that have already been visited
		/// </summary>
		public List<PatrolWaypoint> visitedWayPoints = new List<PatrolWaypoint>();

		/// <summary>
		/// Reference to the waypoint this NPC is currently travelling towards (or orbiting)
		/// </summary>
		public PatrolWaypoint currentTargetWayPoint;

		/// <summary>
		/// Reference to the first waypoint this NPC is travelling towards. If NPC has to travel to a waypoint it skipped during the start of it's patrol - due to wanting to minimode ingame movement
		/// - this field keeps track of it so we know we no longer need to do so once we've reached it.
		/// </summary>
		public PatrolWaypoint initialWayPoint;

		/// <summary>
		/// Local timestamp for when the NPC arrived at a waypoint - used in combination with 'timeToOrbitAroundWaypoint' to determine when it should stop orbiting
		/// </summary>
		public int timestampArrivingWaypoint;

		/// <summary>
		/// Reference to move action used for travelling between waypoints
		/// </summary>
		public ActMoveToPoint moveAction;

		/// <summary>
		/// Reference to scan action used for looking for waypoints to travel towards (and target enemies if they're within the scan range)
		/// </summary>
		public ActScanForTargets scanAction;

		/// <summary>
		/// Reference to orbit action used for orbiting around waypoints
		/// </summary>
		public ActOrbitTarget orbitAction;

		/// <summary>
		/// Reference to orbiting data used to determine how exactly this NPC should orbit around a waypoint
		/// </summary>
		public DataPathCalculatorOrbit orbitingPathData;

		/// <summary>
		/// The reported NPC state follows the patrol phase, so observers see Orbiting at a waypoint
		/// and Traveling between waypoints.
		/// </summary>
		public override NPCState State {
			get {
				if (currentPatrollingPhase == PatrollingPhase.Orbiting) {
					return NPCState.Orbiting;
				} else {
					return NPCState.Traveling;
				}
			}
		}

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
			moveAction?.Initialize(ai, this);
			scanAction?.Initialize(ai, this);
			orbitAction?.Initialize(ai, this);

			LookForAndAddNewWaypoints();
		}

		public override void OnEnable() {
			base.OnEnable();

			// Both the finished-orbiting and finished-travelling events route to
			// ArrivedOnCurrentWaypoint. That method ignores calls made outside the Travelling
			// phase, which stops an orbit event from counting as a second arrival.
			NpcAI.OnFinishedOrbiting += ArrivedOnCurrentWaypoint;
			NpcAI.OnFinishedTravelling += ArrivedOnCurrentWaypoint;

			currentTargetWayPoint = initialWayPoint = FindClosestWaypoint();
		}

		public override void OnDisable() {
			base.OnDisable();

			// The same handlers must be removed here, or a disabled behaviour would keep reacting
			// to these events.
			NpcAI.OnFinishedOrbiting -= ArrivedOnCurrentWaypoint;
			NpcAI.OnFinishedTravelling -= ArrivedOnCurrentWaypoint;
		}

		public override void Tick() {

			//Make sure time between orbits has passed
			int timeNow = World.SceneState.Timestamp;

			switch (currentPatrollingPhase) {
				case PatrollingPhase.Orbiting:

					//Orbiting Around a waypoint, make sure we're scanning for AI to follow/combat
					ScanForTargetsToAttack();

					// Timestamps and timeToOrbitAroundWaypoint share one unit. With the default
					// 5000, the NPC leaves once the scene timestamp has advanced 5000 past its
					// arrival.
					if (timeNow - timestampArrivingWaypoint >= timeToOrbitAroundWaypoint) {

						//Find closest waypoint - because effectively we're continuing the patrol
						PatrolWaypoint closestWaypoint = FindClosestWaypoint();

						//Route completed - a looping route starts again from its closest waypoint, the one it is at
						if(closestWaypoint == null && loopPatrolRoute) {
							notVisitedWaypoints.AddRange(visitedWayPoints.Where(w => w != currentTargetWayPoint));
							visitedWayPoints.RemoveAll(w => w != currentTargetWayPoint);
							closestWaypoint = FindClosestWaypoint();
						}

						// Null means every known waypoint has been visited. The NPC then moves
						// back toward its current target waypoint and stays in the Orbiting phase,
						// so this branch runs again on later ticks.
						if(closestWaypoint != null) {

							//Remove from unvisited - add to visited
							if(notVisitedWaypoints.Contains(closestWaypoint)) {
								notVisitedWaypoints.Remove(closestWaypoint);
								visitedWayPoints.Add(closestWaypoint);
							}

							currentTargetWayPoint = closestWaypoint;
							currentPatrollingPhase = PatrollingPhase.Travelling;
							// Travel goes to the cached waypointWorldPosition, not the live object
							// position. That cache is refreshed only in LookForAndAddNewWaypoints.
							moveAction.ExecuteBehaviour(closestWaypoint.waypointWorldPosition);
						} else {
							//Could not find new waypoint and no waypoint has been reached - begin moving towards the current target waypoint
							if(currentTargetWayPoint != null)
								moveAction.ExecuteBehaviour(currentTargetWayPoint.waypointWorldPosition);
						}
					}
				
					break;
				case PatrollingPhase.Travelling:

					//Arrival is handled by ArrivedOnCurrentWaypoint
					if(currentTargetWayPoint != null)
						moveAction.ExecuteBehaviour(currentTargetWayPoint.waypointWorldPosition);
					break;
			}
		}

		public void ArrivedOnCurrentWaypoint() {

			// Only a travelling NPC can arrive. This also filters out the orbit-finished event,
			// which uses the same handler.
			if (currentPatrollingPhase != PatrollingPhase.Travelling || currentTargetWayPoint == null) {
				return;
			}

			timestampArrivingWaypoint = World.SceneState.Timestamp;

			//Remove current wayPoint from notVisited - Add to visited
			if (notVisitedWaypoints.Contains(currentTargetWayPoint))
				notVisitedWaypoints.Remove(currentTargetWayPoint);

			// Guards against adding the waypoint twice, because the orbiting branch of Tick may
			// have moved it to visited already.
			if (!visitedWayPoints.Contains(currentTargetWayPoint))
				visitedWayPoints.Add(currentTargetWayPoint);

			currentPatrollingPhase = PatrollingPhase.Orbiting;
			orbitAction.ExecuteBehaviour(currentTargetWayPoint.WaypointObject);

			//Arrived on current waypoint, now look if there are other waypoints we haven't been to yet
			LookForAndAddNewWaypoints();
		}

		/// <summary>
		/// Adds unseen objects of waypointObjectType to the unvisited list and refreshes the cached
		/// position of known ones. Objects that are not OrbitObjects are skipped.
		/// </summary>
		public void LookForAndAddNewWaypoints() {

			//Scan for objects of the given waypoint type - if we find new ones, add them to unvisited waypoints
			IReadOnlyList<OrbitObject> availableWaypoints = UnityEngine.Object.FindObjectsOfType<OrbitObject>().Where(o => waypointObjectType != null && waypointObjectType.Matches(o)).ToList();
			foreach (var waypoint in availableWaypoints) {

				if(waypoint is OrbitObject) {
					OrbitObject orbitObj = waypoint;
					// Waypoints are matched by object reference across both lists, so a waypoint
					// that was already visited is never added as new again.
					var listTargetCheck = notVisitedWaypoints.Concat(visitedWayPoints).Where(x => x.WaypointObject == orbitObj).ToList();

					if (listTargetCheck == null || listTargetCheck.Count == 0) {

						PatrolWaypoint newWaypoint = new PatrolWaypoint() {
							WaypointObject = orbitObj
						};
						newWaypoint.UpdateWorldPosition();

						notVisitedWaypoints.Add(newWaypoint);
					} else {

						//This is an existing waypoint, update position
						listTargetCheck[0].UpdateWorldPosition();
					}
				}
			}
		}

		/// <summary>
		/// Linear search over unvisited waypoints by live distance to the AI. Returns null when
		/// none remain. On equal distances the earlier one in the list wins.
		/// </summary>
		public PatrolWaypoint FindClosestWaypoint() {

			PatrolWaypoint bestTransform = null;
			float bestDistance = 0;

			if (notVisitedWaypoints.Count == 0) {
				return null;
			}

			foreach(PatrolWaypoint waypoint in notVisitedWaypoints) {
				if (bestTransform == null) {
					bestTransform = waypoint;
					bestDistance = Vector3.Distance(waypoint.WorldPosition, AI.transform.position);
					continue;
				}

				var distance = Vector3.Distance(waypoint.WorldPosition, AI.transform.position);
				if(distance < bestDistance) {
					bestTransform = waypoint;
					bestDistance = distance;
				}
			}

			return bestTransform;
		}

		/// <summary>
		/// Simply get current distance between NPC and waypoint, without preserving anything on object
		/// </summary>
		/// <returns></returns>
		public float GetDistanceToCurrentWaypoint() {
			// Uses the cached position and throws if no current waypoint is set.
			return Vector3.Distance(AI.transform.position, currentTargetWayPoint.waypointWorldPosition);
		}

		public override bool IsCompleted() {
			return false;
		}

		public override bool HandleSignal(BaseSignal signal) {
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			if (!(command is PatrolTwoPointsCommand)) {
				return false;
			}

			LookForAndAddNewWaypoints();
			PatrolWaypoint closestWaypoint = FindClosestWaypoint();
			if (closestWaypoint == null) {
				return false;
			}

			initialWayPoint = closestWaypoint;
			currentTargetWayPoint = closestWaypoint;
			currentPatrollingPhase = PatrollingPhase.Travelling;
			moveAction.ExecuteBehaviour(closestWaypoint.waypointWorldPosition);
			return true;
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.ReadData(stream, info);
		}

		public class PatrolWaypoint {
			public Vector3 waypointWorldPosition;
			public OrbitObject WaypointObject;

			/// <summary>
			/// Falls back to the last cached position once the waypoint object is gone.
			/// </summary>
			public Vector3 WorldPosition {
				get {
					if(WaypointObject != null) {
						return WaypointObject.transform.position;
					} else {
						return waypointWorldPosition;
					}
				}
			}

			public bool ObjectMissing {
				get {
					return WaypointObject == null;
				}
			}

			public void UpdateWorldPosition() {
				if(WaypointObject != null) {
					waypointWorldPosition = WaypointObject.transform.position;
				}
			}
		}

		public enum PatrollingPhase {
			Travelling,
			Orbiting
		}
	}
}

/*
 * Picks a steering direction by scoring a fixed set of probe directions around the ship's forward.
 * Each probe gets an interest from how well it points at the requested position and a danger from
 * raycast distances to static and dynamic obstacles. The probe with the highest interest times one
 * minus danger wins. Raycasts are spread over time, and the chosen direction is smoothed before it
 * is returned.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public class NpcSteerer : MonoBehaviour {
        [HeaderAttribute("Approach")]
        [SerializeField]
        public float slowingRadius;

        // Layer names
        public const string STATIC_PLATFORM_LAYER_NAME = "StaticPlatform";
        public const string MOVING_PLATFORM_LAYER_NAME = "MovingPlatform";
        public const string SPACE_OBJECT_LAYER_NAME = "SpaceObjects";

        // Masks for layers
        public LayerMask staticObjectCastMask;
        /// <summary>
        /// Used by the non-allocating dynamic raycast; staticObjectCastMask serves the static one.
        /// </summary>
        public LayerMask dynamicObjectCastMask;

        // Raycast settings
        [SerializeField]
        public float staticRaycastDistance = 100f;
        [SerializeField]
        public float dynamicRaycastDistance = 50f;
        /// <summary>
        /// Used as the side component of a vector whose forward component is 1, not as degrees: 30
        /// points about 88 degrees off forward and 70 about 89. Both values are read only in Awake.
        /// </summary>
        public float sideRaycastAngle = 30f;
        public float sideRaycastFarAngle = 70f;
        /// <summary>
        /// Holds at most two dynamic hits per cast, and this class never clears it, so slot 0 keeps
        /// the last hit written into it.
        /// </summary>
        public RaycastHit[] dynamicRaycasts = new RaycastHit[2];

        public float dangerValue;

        [HeaderAttribute("Smoothness")]
        [SerializeField]
        public float directionSmoothness = 10f;

        // Parameters for obstacle detection raycast lengths
        public Vector3 bestDirection;

        public Vector3 desiredDirection;
        /// <summary>
        /// Every dictionary is keyed by Orientation and filled in Awake. Goal gets entries here but
        /// has no probe direction.
        /// </summary>
        public readonly Dictionary<Orientation, float> interests = new();
        public readonly Dictionary<Orientation, float> baseDangers = new();
        public readonly Dictionary<Orientation, float> finalDangers = new();
        public readonly Dictionary<Orientation, float> staticObstacleDistances = new();
        public readonly Dictionary<Orientation, float> dynamicObstacleDistances = new();
        /// <summary>
        /// Loops that start at index 1 rely on index 0 being Goal, which they skip.
        /// </summary>
        public readonly Orientation[] allOrientations = EnumUtils.GetValues<Orientation>();
        public int currentCheckIndex;
        public float lastDistanceCheckTime;
        public const float FULL_CHECK_INTERVAL = 4f; // Time to check all directions
        public const float REGULAR_CHECK_INTERVAL = 0.1f; // Time between individual direction checks
        public const float NO_OBSTACLE_INTERVAL_ADDITION = 0.3f; // Additional time when no obstacles are detected
        public readonly Dictionary<Orientation, Vector3> orientationDirections = new();

        /// <summary>
        /// Reads slot 0 of the shared hit buffer, which can still hold a hit from an earlier cast.
        /// </summary>
        public bool HasObstacleDetections => dynamicRaycasts[0].transform != null;

        public void Awake() {
            CalculateOrientationDirections();
            foreach (Orientation orientation in allOrientations) {
                interests[orientation] = 0f;
                baseDangers[orientation] = 0f;
                finalDangers[orientation] = 0f;
                // Distances start at float.MaxValue so every danger begins near 0, for example 100
                // divided by MaxValue.
                staticObstacleDistances[orientation] = float.MaxValue;
                dynamicObstacleDistances[orientation] = float.MaxValue;
            }
        }

        public enum Orientation {
            Goal = 0,
            Forward,
            ForwardUp,
            ForwardDown,
            ForwardRight,
            ForwardLeft,
            ForwardUpFar,
            ForwardDownFar,
            ForwardRightFar,
            ForwardLeftFar,
        }

        /// <summary>
        /// Danger is the critical distance divided by the hit distance, capped at 1. A static hit
        /// at 200 gives 0.5, and any static hit inside 100 gives 1.
        /// </summary>
        public const float STATIC_CRITICAL_DISTANCE = 100f;
        public const float DYNAMIC_CRITICAL_DISTANCE = 30f;
        public Vector3 lastRequestedPosition;

        public (Vector3 direction, bool reload) GetDesiredDirection(Vector3 targetPosition) {
            // Either branch leaves lastRequestedPosition equal to targetPosition, so each call
            // aims at the newest target.
            if (!lastRequestedPosition.Equals(targetPosition)
                || lastRequestedPosition.Equals(Vector3.zero)) {
                // register positions
                lastRequestedPosition = targetPosition;
            }

            // Perform staggered distance checks
            PerformDistanceChecks();
            // Order matters: the distance checks feed the dangers, interest needs the new target,
            // and the best orientation reads both.
            CalculateInterest();
            CalculateFinalDangerLevels();
            desiredDirection = GetDirectionWS(GetBestOrientation()).normalized;
            // With a smoothness of 10 and a step of 0.02 seconds, the result moves 20% of the way
            // to the new direction on each call. The returned reload flag is always true.
            bestDirection = Vector3.Slerp(bestDirection, desiredDirection, Time.deltaTime * directionSmoothness);
            return (bestDirection, true);
        }

        /// <summary>
        /// Turns the rotation asked for away from obstacles: the point ahead along it, at the static
        /// raycast distance, goes to GetDesiredDirection in the steerer's own frame (the one
        /// CalculateInterest compares with the orientation directions), and the rotation is made
        /// to face the direction chosen there, keeping its own up; it stays as it was when none is
        /// chosen.
        /// </summary>
        public void Steer(Transform mover, ref Quaternion targetRotation) {
            Vector3 targetPosition = mover.position + transform.InverseTransformDirection(targetRotation * Vector3.forward) * staticRaycastDistance;
            var (direction, _) = GetDesiredDirection(targetPosition);
            if (direction.sqrMagnitude > 0f) {
                targetRotation = Quaternion.LookRotation(direction, targetRotation * Vector3.up);
            }
        }

        /// <summary>
        /// A new cycle starts every 4 seconds from the first orientation, even if the previous
        /// cycle has not finished. Within a cycle, orientation i is due 0.1 seconds times i after
        /// the start, and each call probes at most one orientation. With ten orientations, a cycle
        /// therefore takes at least 0.9 seconds, and longer if calls come less often.
        /// </summary>
        public void PerformDistanceChecks() {
            // Check if it's time to begin a new full check cycle
            if (Time.time >= lastDistanceCheckTime + FULL_CHECK_INTERVAL) {
                lastDistanceCheckTime = Time.time; // Start a new cycle
                currentCheckIndex = 0; // Reset the index for a new full check cycle
            }

            // Check a single direction per call, at a regular interval
            if (Time.time >= lastDistanceCheckTime + REGULAR_CHECK_INTERVAL * currentCheckIndex) {
                if (currentCheckIndex < allOrientations.Length) {
                    PerformDistanceCheck(allOrientations[currentCheckIndex]);
                    currentCheckIndex++;
                } else if (Time.time >= lastDistanceCheckTime + FULL_CHECK_INTERVAL + NO_OBSTACLE_INTERVAL_ADDITION && !HasObstacleDetections) {
                    // Indicate that no obstacles are present only after a delay without new detections
                    // This adds an extra hold time beyond the standard the full check cycle interval
                    currentCheckIndex = 0; // Prepare for the next cycle
                }
            }
        }

        // Performs a distance check for a single orientation.
        public void PerformDistanceCheck(Orientation orientation) {
            // Goal has no probe direction, so its check does nothing and its distances stay as
            // they were.
            if (!orientationDirections.ContainsKey(orientation)) return;

            // Get the corresponding world direction for the orientation
            Vector3 directionLS = GetDirectionWS(orientation);

            // Perform static obstacle check in this direction
            bool hasStaticObstruction = PerformStaticObstacleRaycast(
                directionLS,
                out RaycastHit staticHit,
                staticRaycastDistance
            );
            // A miss stores float.MaxValue, which rates the direction as nearly free.
            staticObstacleDistances[orientation] = hasStaticObstruction ? staticHit.distance : float.MaxValue;

            // Perform dynamic obstacle check in this direction
            bool hasDynamicObstruction = PerformDynamicObstacleRaycast(
                directionLS,
                out RaycastHit dynamicHit,
                dynamicRaycastDistance
            );
            dynamicObstacleDistances[orientation] = hasDynamicObstruction ? dynamicHit.distance : float.MaxValue;
        }

        public void CalculateInterest() {
            Vector3 selfPos = transform.position;

            // The world-space goal direction is dotted with the unrotated, unnormalized probe
            // vectors, so scores are not capped at 1, and Max turns negatives into 0. A goal along
            // +x gives ForwardRight 30 and ForwardRightFar 70, while a goal straight ahead gives 1
            // to every probe.
            Vector3 goalDirection = (lastRequestedPosition - selfPos).normalized;
            for (var i = 1; i < allOrientations.Length; i++) {
                Vector3 currentDirection = orientationDirections[allOrientations[i]];
                interests[allOrientations[i]] = Mathf.Max(Vector3.Dot(goalDirection, currentDirection), 0);
            }
        }

        public void CalculateFinalDangerLevels() {
            foreach (Orientation orientation in allOrientations)
                CalculateDirectionFinalDanger(orientation);
        }

        /// <summary>
        /// Throws for Goal, which has no entry; GetBestOrientation never returns Goal.
        /// </summary>
        public Vector3 GetDirectionLS(Orientation orientation) => orientationDirections[orientation].normalized;

        public Vector3 GetDirectionWS(Orientation orientation) {
            return transform.rotation * GetDirectionLS(orientation);
        }

        public void CalculateDirectionFinalDanger(Orientation orientation) {
            // Combine base, static, and dynamic danger calculations
            var distance = Vector3.Distance(lastRequestedPosition, transform.position);
            // Dangers fade with distance to the target: at 100 or less they count fully, at 150
            // they count half, and from 200 on they are ignored.
            var medianRange = 100;
            var distanceFromTarget = (float)(distance - medianRange);
            var seekMarginToLowDanger = Mathf.Clamp(
                distanceFromTarget / medianRange, 0, 1
            );

            var baseDanger = baseDangers[orientation];
            var staticDanger = GetStaticObstacleDanger(staticObstacleDistances[orientation]);
            var dynamicDanger = GetDynamicObstacleDanger(dynamicObstacleDistances[orientation]);
            // The three parts are summed. Near the target, two full hits give a danger of 2, and
            // GetBestOrientation then multiplies by 1 - 2 = -1, ranking that probe below any probe
            // with zero interest.
            finalDangers[orientation] = (baseDanger + staticDanger + dynamicDanger)
                                        * (1 - seekMarginToLowDanger);
        }

        /// <summary>
        /// float.Epsilon keeps a zero distance from dividing by zero, and the result is then
        /// clamped to 1. A dynamic hit at 60 gives 0.5.
        /// </summary>
        public float GetDynamicObstacleDanger(float obstacleDist) => Mathf.Clamp(
            DYNAMIC_CRITICAL_DISTANCE / (obstacleDist + float.Epsilon),
            0f,
            1f
        );

        public float GetStaticObstacleDanger(float obstacleDist) => Mathf.Clamp(
            STATIC_CRITICAL_DISTANCE / (obstacleDist + float.Epsilon),
            0f,
            1f
        );

        public Orientation GetBestOrientation() {
            // Starts from Forward and replaces it only on a strictly higher score, so ties keep
            // Forward or the earlier probe. The loop from index 1 never picks Goal.
            Orientation bestOrientation = Orientation.Forward;
            float maxValue = interests[bestOrientation] * (1 - finalDangers[bestOrientation]);
            for (var i = 1; i < allOrientations.Length; i++) {
                Orientation currentOrientation = allOrientations[i];
                float currentValue = interests[currentOrientation] * (1 - finalDangers[currentOrientation]);
                if (currentValue > maxValue) {
                    maxValue = currentValue;
                    bestOrientation = currentOrientation;
                }
            }

            return bestOrientation;
        }

        public bool PerformDynamicObstacleRaycast(Vector3 direction, out RaycastHit hit, float distance) {
            int hits = Physics.RaycastNonAlloc(
                transform.position,
                direction,
                dynamicRaycasts,
                distance,
                dynamicObjectCastMask
            );

            // Walks the hits from last to first and returns the first that is not a mesh collider,
            // a SpaceCraft or a child of a PropController. The hits are not guaranteed to be
            // sorted by distance.
            for (var index = hits - 1; index >= 0; index--) {
                RaycastHit raycastHit = dynamicRaycasts[index];
                if (raycastHit.transform == null
                    || raycastHit.collider is MeshCollider) continue;
                bool spaceCraftIndex = raycastHit.transform.TryGetComponent(out SpaceCraft _)
                                       || raycastHit.transform.parent != null
                                       && raycastHit.transform.parent.TryGetComponent(out SpaceObjects.Props.PropController _);
                if (spaceCraftIndex) continue;
                hit = raycastHit;
                return hits > 0;
            }

            // With no qualifying hit it returns a default hit and false, and the caller then
            // stores float.MaxValue.
            hit = new RaycastHit();
            return false;
        }

        public bool PerformStaticObstacleRaycast(Vector3 direction, out RaycastHit hit, float distance) {
            // Raycast for static obstacles
            return Physics.Raycast(
                transform.position,
                direction,
                out hit,
                distance,
                staticObjectCastMask
            );
        }

        public void CalculateOrientationDirections() {
            // Vectors are stored unnormalized: GetDirectionLS normalizes them and
            // CalculateInterest does not. Up and down vary y, and right and left vary x.
            orientationDirections[Orientation.Forward] = new Vector3(0, 0f, 1);
            orientationDirections[Orientation.ForwardUp] = new Vector3(0, sideRaycastAngle, 1);
            orientationDirections[Orientation.ForwardUpFar] = new Vector3(0, sideRaycastFarAngle, 1);
            orientationDirections[Orientation.ForwardDown] = new Vector3(0, -sideRaycastAngle, 1);
            orientationDirections[Orientation.ForwardDownFar] = new Vector3(0, -sideRaycastFarAngle, 1);
            orientationDirections[Orientation.ForwardRight] = new Vector3(sideRaycastAngle, 0, 1);
            orientationDirections[Orientation.ForwardRightFar] = new Vector3(sideRaycastFarAngle, 0, 1);
            orientationDirections[Orientation.ForwardLeft] = new Vector3(-sideRaycastAngle, 0, 1);
            orientationDirections[Orientation.ForwardLeftFar] = new Vector3(-sideRaycastFarAngle, 0, 1);
        }
    }
}

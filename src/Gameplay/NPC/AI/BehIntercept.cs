/*
 * Runs an interceptor attack as a five-step state machine: move to the target's perimeter, fire a
 * limited number of volleys, anchor, fly past the target, then turn around and repeat.
 * TryActivateBehaviour must first set every action's target, refill the volley counter and build
 * the path data, and it restarts at MovingToTarget. Tick runs only the current step. It advances
 * through the local ChangeBehaviourStep, which records the previous step and raises
 * OnBehaviourStepChanged. The step is sent as one byte ahead of the five actions' state, in the
 * same order on write and read.
 */
using SYSALIN.Space;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    [Serializable]
    public class BehIntercept : BehAttack
    {
        /// <summary>
        /// Steps travel over the network as bytes, so both ends must keep the same member order.
        /// </summary>
        public enum InterceptorAttackStep : byte
        {
            MovingToTarget,
            AttackingTarget,
            AnchoringTarget,
            FleeingTarget,
            TurningAround
        }

        /// <summary>
        /// Raised on every step change, including steps read from the network in ReadData.
        /// </summary>
        public Action<InterceptorAttackStep> OnBehaviourStepChanged;
        public InterceptorAttackStep activeBehaviourStep;
        /// <summary>
        /// TurningAround reads this to choose the next step, and ActiveSubAction reads it to report
        /// an action while turning.
        /// </summary>
        public InterceptorAttackStep lastBehaviourStep;
        /// <summary>
        /// Source of Target: every step reads the intercepted object from this action's Target.
        /// </summary>
        public ActMoveToTarget moveToTargetAction;
        public ActLimitedVolleyAttack attackAction;
        public ActAnchorTarget anchorAction;
        public ActFleeTarget fleeAction;
        public ActMoveToPoint moveToPointAction;
        /// <summary>
        /// FormerlySerializedAs keeps inspector values that were saved under the old field name.
        /// </summary>
        [FormerlySerializedAs("ProjectilesToFire")]
        public int AmountVolleysToFire;
        public List<int> ProjectileIndicesToFire;
        public int MaxFleeingDuration;
        public float MaxFleeingDistance;
        public int FlyByDistance;
        /// <summary>
        /// A fraction added to the target's orbit radius; 0.2 with radius 50 gives a reach
        /// perimeter of 60.
        /// </summary>
        public float ReachDistancePercentOffset;
        public float TurningDistance;
        public float ProportionOfBacktrackingOnTurning;
        /// <summary>
        /// Built per activation; while anchoring, its _orbitObject is matched against the forward
        /// raycast to decide when to start fleeing.
        /// </summary>
        public DataPathCalculatorToTarget toTargetPathData;

        public override OrbitObject Target => moveToTargetAction.Target;

        public InterceptorAttackStep ActiveBehaviourStep => activeBehaviourStep;

        /// <summary>
        /// The action of the step the interceptor runs, or, while it turns around (which runs no
        /// action of its own), of the step before.
        /// </summary>
        public override BaseAction ActiveSubAction
        {
            get
            {
                switch (activeBehaviourStep == InterceptorAttackStep.TurningAround ? lastBehaviourStep : activeBehaviourStep)
                {
                    // MovingToTarget reports moveToPointAction because that is the action the step
                    // ticks.
                    case InterceptorAttackStep.MovingToTarget: return moveToPointAction;
                    case InterceptorAttackStep.AttackingTarget: return attackAction;
                    case InterceptorAttackStep.AnchoringTarget: return anchorAction;
                    case InterceptorAttackStep.FleeingTarget: return fleeAction;
                    default: return null;
                }
            }
        }

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);

            moveToTargetAction = new ActMoveToTarget();
            moveToTargetAction.Initialize(ai, null);
            // The volley count and projectile indices are read here, so inspector values must be
            // set before Initialize.
            attackAction = new ActLimitedVolleyAttack(AmountVolleysToFire) { ProjectileIndicesToFire = ProjectileIndicesToFire };
            attackAction.Initialize(ai, null);
            anchorAction = new ActAnchorTarget();
            anchorAction.Initialize(ai, null);
            // MaxFleeingDuration is only the starting duration; TryActivateBehaviour and the
            // anchoring step overwrite it with an orbit radius.
            fleeAction = new ActFleeTarget() { hasJitter = false, duration = MaxFleeingDuration, maxDistanceToKeepFromTarget = MaxFleeingDistance };
            fleeAction.Initialize(ai, null);
            moveToPointAction = new ActMoveToPoint();
            moveToPointAction.Initialize(ai, null);
        }

        public override void Tick()
        {
            switch (activeBehaviourStep)
            {
                case InterceptorAttackStep.MovingToTarget:
                    {
                        // we are trying to stop at the perimeter of the target sphere, and then jump to the other side of it
                        OrbitObject target = moveToTargetAction.Target;
                        // The point lies on the line from the target's centre toward the agent, at
                        // the reach radius. Example: target at the origin, radius 50, offset 0.2,
                        // agent at (100,0,0) gives (60,0,0). It is recomputed each tick, so it
                        // follows both the agent and the target.
                        float targetReachPerimeter = target.OrbitRadius * (1f + ReachDistancePercentOffset);
                        Vector3 pointAtTargetPerimeter = (agent.position - target.transform.position).normalized * targetReachPerimeter + target.transform.position;

                        moveToPointAction.TargetPoint = pointAtTargetPerimeter;
                        moveToPointAction.Tick();

                        // The step ends when the agent is within the move action's
                        // farArrivalDistance of the point, or when its distance to the centre plus
                        // the radius is at most FlyByDistance. Example: 40 from the centre with
                        // radius 50 gives 90, which passes for a FlyByDistance of 100.
                        float distanceToPerimeterPoint = Vector3.Distance(agent.position, pointAtTargetPerimeter);
                        float otherSideDistance = Vector3.Distance(target.transform.position, agent.position) + target.OrbitRadius;
                        if (distanceToPerimeterPoint <= moveToPointAction.farArrivalDistance || otherSideDistance <= FlyByDistance)
                        {
                            // The session and volley counter are refilled before every attack
                            // pass, so each pass fires AmountVolleysToFire volleys.
                            attackAction.ResetAttackSession();
                            attackAction.ProjectilesToFire = AmountVolleysToFire;

                            ChangeBehaviourStep(InterceptorAttackStep.AttackingTarget);
                        }

                        break;
                    }
                case InterceptorAttackStep.AttackingTarget:
                    {
                        // The attack is re-aimed at the main target on every tick, which replaces
                        // any secondary target set at activation.
                        attackAction.Target = Target;
                        attackAction.Tick();
                        // The step waits until the counter reaches exactly zero.
                        if (attackAction.ProjectilesToFire == 0)
                        {
                            ChangeBehaviourStep(InterceptorAttackStep.AnchoringTarget);
                        }
                        break;
                    }
                case InterceptorAttackStep.AnchoringTarget:
                    {
                        OrbitObject target = moveToTargetAction.Target;
                        // While flying through planets, any offworld tile within half the
                        // anchoring range ends that mode. The agent and its anchored trajectory
                        // take the target's sphere index, the mover resumes its exit-solar-system
                        // behaviour toward that sphere, and the field flags are cleared.
                        if (agent.IsFlyingThroughPlanets)
                        {
                            Collider[] vectorRadius = Physics.OverlapSphere(agent.position, agent.AnchoringRange * .5f, LayerMasksCG.OffworldTile);

                            if (vectorRadius.Length > 0)
                            {
                                agent.SphereIndex = target.Trajectory.SphereIndex;
                                agent.AnchoredObjectTrajectory.SphereIndex = agent.SphereIndex;
                                agent.Mover.ResumeBehaviour(ScriptBehaviourEvents.OnExitSolarSystemWorld);
                                agent.Mover.SolarSystemMovement.SphereToExit = agent.SphereIndex;
                                agent.Mover.IsInAsteroidField = false;
                                agent.Mover.IsInPlanetField = false;
                                agent.IsFlyingThroughPlanets = false;
                            }
                        }

                        // A forward ray up to TurningDistance, against targetable layers only and
                        // ignoring triggers.
                        Ray ray = new Ray(agent.position, agent.forward);

                        var areRaycastHits = Physics.Raycast(ray, out RaycastHit hit, TurningDistance, LayerMasksCG.Targetable,
                                QueryTriggerInteraction.Ignore);

                        // An untargetable target goes straight to TurningAround. A ray hit on the
                        // path data's object switches to fleeing. Otherwise anchoring continues.
                        if (Target.IsTargetable == false)
                        {
                            ChangeBehaviourStep(InterceptorAttackStep.TurningAround);
                        }
                        else if (areRaycastHits && ReferenceEquals(hit.rigidbody.gameObject.GetComponent<OrbitObject>(),
                                     toTargetPathData._orbitObject))
                        {
                            // The move point is set to the anchor target's position, and the flee
                            // duration reuses that object's orbit radius as its value.
                            moveToPointAction.TargetPoint = anchorAction.Target.transform.position;
                            fleeAction.duration = toTargetPathData._orbitObject.OrbitRadius;
                            ChangeBehaviourStep(InterceptorAttackStep.FleeingTarget);
                        }
                        else
                        {
                            anchorAction.Tick();
                        }
                        break;
                    }
                case InterceptorAttackStep.FleeingTarget:
                    {
                        // The flee point is three times the vector to the target, added to the
                        // agent's position, which puts it past the target. Example: agent at the
                        // origin, target at (10,0,0) gives (30,0,0).
                        var direction = moveToTargetAction.Target.transform.position - agent.position;
                        fleeAction.TargetPoint = agent.position + direction * 3;
                        fleeAction.Tick();

                        if (fleeAction.IsDone())
                        {
                            ChangeBehaviourStep(InterceptorAttackStep.TurningAround);
                        }
                        break;
                    }
                case InterceptorAttackStep.TurningAround:
                    {
                        NpcShip shipAgent = ai.npcShip;
                        // The agent looks at the target while it still exists; otherwise it looks
                        // straight along its current velocity.
                        var lookAtTarget = moveToTargetAction.Target ? moveToTargetAction.Target.transform.position : agent.position + agent.rigidbody.linearVelocity;
                        var distancesFromObject = new Vector3(agent.position.x, agent.position.y, agent.position.z);
                        var pathToGoPosition = lookAtTarget - distancesFromObject;
                        float angle = Vector3.Angle(agent.forward, pathToGoPosition);
                        var axis = Vector3.Cross(agent.forward, pathToGoPosition);
                        // A NaN axis skips the turn (desired rotation 0) and counts as already
                        // aligned below.
                        var axisIsNan = float.IsNaN(axis.x + axis.y + axis.z);
                        // Called with false while the ship turns; the call without that argument
                        // is made once the heading is within threshold.
                        shipAgent.Mover.ChangeMultiplierValue(agent.SpaceObject, false);
                        // The sign of the cross product's z picks the turn direction. The angle is
                        // tripled and clamped to ±10, so 30° with positive z gives 90, which is
                        // clamped to 10.
                        var desiredRotation = axisIsNan ? 0 : axis.z > 0 ? angle : -angle; // have to check this way, Atan2 doesn't work correctly here
                        shipAgent.RotationController.Update3D(Mathf.Clamp(desiredRotation * 3, -10, 10),
                            0,
                            0);

                        // Aligned means a NaN axis or an angle below the options'
                        // StartBreakThreshold.
                        if (axisIsNan || Vector3.Angle(agent.forward, pathToGoPosition) < ai.InterceptorOptions.StartBreakThreshold)
                        {
                            shipAgent.Mover.ChangeMultiplierValue(agent.SpaceObject);

                            // A point five units straight ahead, used for the short move after
                            // turning.
                            moveToPointAction.TargetPoint = agent.position + agent.forward * 5;

                            // After fleeing, the ship's last active behaviour's ActFleeTarget gets
                            // its maximum keep distance as its duration and re-resolves its
                            // destination. The reach offset is set to the options' threshold, the
                            // step returns to MovingToTarget, and the ship resumes that behaviour.
                            if (lastBehaviourStep == InterceptorAttackStep.FleeingTarget)
                            {
                                var action = shipAgent.LastActiveBehaviour.ActiveSubAction as ActFleeTarget;
                                action.duration = action.maxDistanceToKeepFromTarget;
                                action.ResolveDestination();
                                ReachDistancePercentOffset = ai.InterceptorOptions.ReachDistancePercentOffsetThreshold;
                                ChangeBehaviourStep(InterceptorAttackStep.MovingToTarget);
                                shipAgent.ResumeLastActiveBehaviour();
                            }
                            else
                            {
                                moveToPointAction.Tick();
                                // After anchoring, the last active behaviour's anchor action
                                // starts its wait countdown and the approach restarts. From any
                                // other previous step, the behaviour waits until the short move
                                // ahead reports done.
                                if (lastBehaviourStep == InterceptorAttackStep.AnchoringTarget)
                                {
                                    var action = shipAgent.LastActiveBehaviour.ActiveSubAction as ActAnchorTarget;
                                    ReachDistancePercentOffset = ai.InterceptorOptions.ReachDistancePercentOffsetThreshold;
                                    action.StartWaitCountdown();
                                    ChangeBehaviourStep(InterceptorAttackStep.MovingToTarget);
                                }
                                else if (moveToPointAction.IsDone())
                                {
                                    ChangeBehaviourStep(InterceptorAttackStep.MovingToTarget);
                                }
                            }
                        }
                        break;
                    }
            }

            // The previous step is stored before it is overwritten, so TurningAround and
            // ActiveSubAction can read it.
            void ChangeBehaviourStep(InterceptorAttackStep step)
            {
                lastBehaviourStep = activeBehaviourStep;
                activeBehaviourStep = step;

                OnBehaviourStepChanged?.Invoke(step);
            }
        }

        public override bool IsCompleted()
        {
            // Completes when the target is gone, or when both the move-to-target and attack
            // actions report done.
            return Target == null || (moveToTargetAction.IsDone() && attackAction.IsDone());
        }

        public override bool TryActivateBehaviour(BaseCommand command)
        {
            // Uses the command's target, or the AI's target if the command has none. Activation
            // fails if there is no target or the command is not an attack command.
            OrbitObject target = command.data.target ?? ai.Target;

            if (target == null || !IsAttackCommand(command))
                return false;

            // A point on the near side of the reach perimeter. Example: target at (100,0,0), agent
            // at the origin, radius 50, offset 0.2 gives (40,0,0).
            float targetReachPerimeter = target.OrbitRadius * (1f + ReachDistancePercentOffset);
            var directionToTarget = target.transform.position - ai.MyAgent.position;
            var pointAtTargetPerimeter = target.transform.position - directionToTarget.normalized * targetReachPerimeter;
            OrbitObject secondaryTarget = command.data.secondaryTarget;
            OrbitObject endDestination = command.data.endDestination;

            moveToTargetAction.Target = target;
            // A secondary target, when given, is attacked instead of the main one until the
            // AttackingTarget step re-aims the attack.
            attackAction.Target = secondaryTarget == null ? target : secondaryTarget;

            attackAction.ResetAttackSession();
            attackAction.ProjectilesToFire = AmountVolleysToFire;

            anchorAction.Target = target;
            fleeAction.Target = target;
            fleeAction.maxDistanceToKeepFromTarget = MaxFleeingDistance;
            fleeAction.duration = target.OrbitRadius;
            fleeAction.hasJitter = false;

            Vector3 directionTowardsEndObject = Vector3.zero;

            // An end destination gives the direction from the perimeter point toward it. Without
            // one, TryFindAngleCandidate may replace the perimeter point, and the direction
            // becomes that point normalised from the world origin. If neither applies, the
            // direction stays zero.
            if (endDestination)
            {
                directionTowardsEndObject = (endDestination.transform.position - pointAtTargetPerimeter).normalized;
            }
            else if (AI.Utilities.TryFindAngleCandidate(target, ReachDistancePercentOffset, pointAtTargetPerimeter, out Vector3 upSlewSurfacePoint, 65f))
            {
                pointAtTargetPerimeter = upSlewSurfacePoint;
                directionTowardsEndObject = pointAtTargetPerimeter.normalized;
            }

            // A point at reach distance along the direction, measured from the world origin.
            // Example: direction (0,1,0), radius 50, offset 0.2 gives (0,60,0). The MovingToTarget
            // step replaces this point on its first tick.
            moveToPointAction.TargetPoint = directionTowardsEndObject.normalized * (target.OrbitRadius * (1f + ReachDistancePercentOffset));
            toTargetPathData = _ai.RegenerateToTargetPathData(target);

            // Every activation restarts at MovingToTarget, even in the middle of a step, and
            // raises the step event.
            lastBehaviourStep = activeBehaviourStep;
            activeBehaviourStep = InterceptorAttackStep.MovingToTarget;
            OnBehaviourStepChanged?.Invoke(activeBehaviourStep);

            return true;
        }

        /// Serialization
        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            // The step byte goes first, ahead of the five actions in a fixed order; ReadData must
            // read in this same order.
            stream.SendNext((byte)activeBehaviourStep);

            moveToTargetAction.WriteData(stream, info);
            attackAction.WriteData(stream, info);
            anchorAction.WriteData(stream, info);
            fleeAction.WriteData(stream, info);
            moveToPointAction.WriteData(stream, info);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            // The step that was active before reading becomes the previous step. The event fires
            // only after every action's state has been read.
            lastBehaviourStep = activeBehaviourStep;
            activeBehaviourStep = (InterceptorAttackStep)(byte)stream.ReceiveNext();

            moveToTargetAction.ReadData(stream, info);
            attackAction.ReadData(stream, info);
            anchorAction.ReadData(stream, info);
            fleeAction.ReadData(stream, info);
            moveToPointAction.ReadData(stream, info);

            OnBehaviourStepChanged?.Invoke(activeBehaviourStep);
        }
    }
}

using System.Collections.Generic;
using Gameplay.Ship.VoidJump;
using Gameplay.CompositeWeapons;
using SYSALIN.Ship.TargetLocking;
using UnityEngine;
using System.Linq;
using SYSALIN.Ship;
using SYSALIN.Space;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using Unity.Mathematics;

public class AutoShootingTurretController : MonoBehaviour, ITurretController, IInRoomCallbacks
{
    public CompositeWeaponModule Turret => turret;

    [SerializeField]
    public CompositeWeaponModule turret;

    [SerializeField]
    public float trackingSpeed;

    public VoidJumpSystem voidJumpSystem;

    /// <summary>
    /// List of targets regardless of their threat level - we can consider these when deciding to default attack someone at some point
    /// or use them as a fallback if we didn't find any targets within the high priority lists
    /// </summary>
    public List<WeaponTarget> potentialTargets = new();

    /// <summary>
    /// Compared with noTarget by reference throughout; noTarget means idle.
    /// </summary>
    public WeaponTarget activeTarget;
    public WeaponTarget noTarget;

    public TargetLockComponent targetLockComponent;

    // scheduler handle
    public RepeatEventScheduler.RepeatEventHandle targetFindingHandle;

    public WeaponPivot activePivot;
    public WeaponBarrelProjectile activeBarrel;

    /// <summary>
    /// Priority of the current target, 0 means idle
    /// </summary>
    public int currentTargetPriority;

    public bool targetClearedThisFixedUpdate;

    /// <summary>
    /// Interval in seconds between searches for new targets
    /// </summary>
    public const float INTERVAL_LOOK_FOR_TARGETS = 1.0f;

    /// <summary>
    /// Angular distance we need potential target to be within to trigger attack vfx - weapon barrels track the target exactly so this is just a visual hack
    /// </summary>
    public const float SHOOTING_PRECISION_ANGLE = 2.0f;

    /// <summary>
    /// Physics call layer mask to identify valid potential targets
    /// </summary>
    public const int TARGET_MASK = (1<<27)+(1<<12)+(1<<10);

    public void Start()
    {
        // Must be set before SetActiveTarget, which dereferences the target's fields.
        activeTarget = noTarget;
        SetActiveTarget(noTarget);
        PointWeaponTowardsIdleRestingPosition();
    }

    /// <summary>
    /// Set all required component members so that everything is nicely wired up
    /// </summary>
    public void SetActiveTarget(WeaponTarget target)
    {
        activeTarget = target;

        if (target.Target != null)
        {
            targetLockComponent = target.Target.GetComponent<TargetLockComponent>();
        }

        // point the entire module towards the target; a target without a transform leaves the aim as it is
        if (target.Target != null)
        {
            turret.SetLookDirection(target.GetDirection(turret.transform));
        }
    }

    public void OnEnable()
    {
        if (voidJumpSystem != null)
        {
            voidJumpSystem.OnVoidJumpStateEnter += PlayerShipVoidJumpStateChanged;
        }
        targetFindingHandle = RepeatEventScheduler.Instance.AddRepeatEvent(nameof(UpdateTargeting), INTERVAL_LOOK_FOR_TARGETS, 0, UpdateTargeting, 0);
    }

    public void OnDisable()
    {
        if (voidJumpSystem != null)
        {
            voidJumpSystem.OnVoidJumpStateEnter -= PlayerShipVoidJumpStateChanged;
        }
        RepeatEventScheduler.Instance.RemoveEvent(targetFindingHandle);
    }

    public void PlayerShipVoidJumpStateChanged(VoidJumpState voidJumpState)
    {
    }

    public void UpdateTargeting()
    {
        // Goes idle unless this turret's own ship holds a hostile target relation; that check runs
        // on the turret's ship, not on the targets.
        if (!IsAThreat(turret.Blackboard.CachedSelfSpaceCraft))
        {
            activeTarget = noTarget;
            // A noTarget without a Target transform leaves no lock component.
            targetLockComponent = noTarget.Target != null ? noTarget.Target.GetComponent<TargetLockComponent>() : null;
            SetActiveTarget(noTarget);

            return;
        }

        // Read before the search, so SelectBestTarget can tell whether this turret was already
        // engaged.
        bool hadTarget = activeTarget != noTarget;

        if (activeTarget == noTarget || activeTarget == default || currentTargetPriority == 0) // Have no target/default
        {
            // Locked threats are searched on every call; the wider sphere search runs when that
            // finds nothing (leaves only noTarget).
            TryFindTargetLockedPotentialTargets();

            // try find any other targets only every now and then when we aren't in combat with someone directly to give the player more time to take action
            if (potentialTargets[0] == noTarget)
            {
                potentialTargets.Clear();
                TryFindAnyPotentialTargets();

                if (targetFindingHandle == null)
                {
                    // Reached only before OnEnable has scheduled this search (same handle):
                    // repeats every INTERVAL_LOOK_FOR_TARGETS seconds and cancels itself once
                    // there are targets.
                    targetFindingHandle = CallbackScheduler.ScheduleRepeat(() =>
                        {
                            // cancel the handle as soon as we have a viable target
                            if (potentialTargets.Count > 0)
                            {
                                BangLog.Log($"{name} This controller has a target and is skipping search cycle");
                                CallbackScheduler.Cancel(targetFindingHandle);

                                return;
                            }

                            TryFindAnyPotentialTargets();
                        },
                        INTERVAL_LOOK_FOR_TARGETS, callFirst: false);
                }
            }
        }
        else
        {
            // evaluate potentialTargets leftovers to possibly overwrite our current target with a higher priority one
            AnalyzeLeftoverPotentialTargets(potentialTargets);
        }

        // Whatever sits at index 0 after the search or the reorder becomes the active target.
        SelectBestTarget(hadTarget);
    }

    // update potentialTargets list to contain only targets that are within the locked target list of this turret
    public void TryFindTargetLockedPotentialTargets()
    {
        // The list is rebuilt from scratch, so targets from the previous cycle never carry over.
        potentialTargets.Clear();

        var allThreatData = turret.PortInstanceParent.GetComponentWithinRoot<SpaceShipThreatData>();

        if (allThreatData != null)
        {
            foreach (var spaceCraft in allThreatData.MutualThreats)
            {
                if (spaceCraft.IsValid())
                {
                    if (!IsVulnerableSpacecraft(spaceCraft)) continue;

                    // negative intents outside of their turrets arc of fire => no targeting
                    if (!spaceCraft.MyFaction.FactionType.DoesFactionLikeSpaceCrafts(false, turret.SelfFaction.FactionType))
                    {
                        // Only hostile factions are limited to the firing arc; friendly-intent
                        // ships pass at any angle.
                        var deltaToTarget = spaceCraft.transform.position - turret.transform.position;
                        // target is not in turrets arc of fire
                        if (Vector2.Angle(turret.transform.up, deltaToTarget) > turret.pivotRoot.maxAngle)
                        {
                            // ignore potential target
                            continue;
                        }
                    }

                    potentialTargets.Add(new WeaponTarget(spaceCraft.transform));
                }
            }
        }

        // lastly add target locked targets as potential targets in case we lose them occasionally, only consider them usable if we already have locked on them
        var targetLockCounterManager = turret.Ship.GetComponent<TargetLockCounterManager>();

        if (targetLockCounterManager != null)
        {
            foreach (var target in targetLockCounterManager.TargetCounter)
            {
                if (target.Key != null)
                {
                    // only consider target if we previously selected it as our target
                    if (target.Key.TryGetComponent<ShipNPCTurretController>(out var targetTurretController) && targetTurretController.activeTarget.IsValid())
                    {
                        // Adds ships whose own NPC turret currently has a valid target; the same
                        // ship can appear twice if it was already added above.
                        potentialTargets.Add(new WeaponTarget(target.Key.transform));
                    }
                }
            }
        }

        // In case our leftover activeTarget didn't get overridden with better intent and those were all of potential targets - select idle target
        if (potentialTargets.Count == 0)
        {
            // An empty list becomes [noTarget], so index 0 is always readable.
            potentialTargets.Add(noTarget);
        }
    }

    public void TryFindAnyPotentialTargets()
    {
        // A local that hides the component's transform for this method.
        var transform = turret.transform;
        // find closest ship, look in area around the turret
        foreach (var collider in Physics.OverlapSphere(transform.position, turret.maxRange))
        {
            var parentSpaceCraft = SpaceCraft.ResolveComponentInChildrenFromCollider(collider);

            if (parentSpaceCraft == null) continue;

            var parentSpaceShipThreatData = parentSpaceCraft.GetComponentInChildren<SpaceShipThreatData>();

            if (parentSpaceShipThreatData == null) continue;

            // Absent ships, the own ship, warp-locked ships, ships in hyperspace and hulks are all
            // skipped.
            if(!parentSpaceCraft.IsPresent) continue;

            if (parentSpaceCraft == turret.Blackboard.CachedSelfSpaceCraft) continue;

            if (CombatController.HasWarpLock(parentSpaceCraft)) continue;
            if (CombatController.IsInHyperSpace(parentSpaceCraft)) continue;

            if (parentSpaceCraft.IsSpaceHulk) continue;

            if (IsVulnerableSpacecraft(parentSpaceCraft))
            {
                potentialTargets.Add(new WeaponTarget(parentSpaceCraft.transform));
            }
        }

        // In case our leftover activeTarget didn't get overridden with better intent and those were all of potential targets - select idle target
        if (potentialTargets.Count == 0)
        {
            potentialTargets.Add(noTarget);
        }
    }

    public void AnalyzeLeftoverPotentialTargets(List<WeaponTarget> leftPotentialTargets)
    {
        WeaponTarget closerTarget = null;
        // The active target's distance is the bar to beat; with none, any valid candidate wins.
        var bestDistance = activeTarget.IsValid()
            ? Vector2.Distance(activeTarget.Target.position, turret.transform.position)
            : float.MaxValue;

        foreach (var currentTarget in leftPotentialTargets)
        {
            if (currentTarget == null || currentTarget == noTarget)
            {
                continue;
            }

            if (currentTarget.Target == null)
            {
                continue;
            }

            var candidate = currentTarget.Target.GetComponent<SpaceCraft>();

            if (candidate != null && candidate.MyFaction.FactionType == FactionEnum.SpaceHulk)
            {
                continue;
            }

            // direct target-locked potential targets are always preferred
            if (activeTarget.IsValid() && currentTarget.Target == activeTarget.Target && currentTargetPriority == 3)
            {
                continue;
            }

            // Under all circumstances we prefer close targets
            var distance = Vector2.Distance(currentTarget.Target.position, turret.transform.position);
            // Strictly closer only, so ties keep the current target.
            if (distance >= bestDistance)
            {
                continue;
            }

            bestDistance = distance;
            closerTarget = currentTarget;
        }

        if (closerTarget != null)
        {
            // Moves the closest candidate to the front so SelectBestTarget picks it.
            leftPotentialTargets.Remove(closerTarget);
            leftPotentialTargets.Insert(0, closerTarget);
        }
    }

    public void SelectBestTarget(bool hadTarget)
    {
        if (potentialTargets.Count == 0)
        {
            potentialTargets.Add(noTarget);
        }

        // current best target is any random (bear minimum is just "no target")
        SetActiveTarget(potentialTargets[0]);

        // If this turret was already engaged and still has a real target, it keeps that target.
        if (hadTarget && activeTarget != noTarget)
        {
            return;
        }

        // in case we didn't consider during the loop that we just lost our active target - do it here
        foreach (var target in potentialTargets)
        {
            if (target == activeTarget)
            {
                return;
            }
        }

        // Reached only when the active target was not found in the list, which cannot happen after
        // choosing index 0; so the list is only cleared when idle.
        var firstTarget = potentialTargets[0];

        if (firstTarget == noTarget || firstTarget == null)
        {
            potentialTargets.Clear();
        }
    }

    /// <summary>
    /// Checks whether the candidate ship may be attacked by this turret.
    /// </summary>
    public bool IsVulnerableSpacecraft(SpaceCraft candidateTarget)
    {
        if (candidateTarget == null)
        {
            return false;
        }

        if (candidateTarget.MyFaction.FactionType == FactionEnum.SpaceHulk)
        {
            return false;
        }

        // The range check uses the 2D distance from the turret to the candidate.
        if (!IsInRange(new WeaponTarget(candidateTarget.transform))) return false;

        // Same-faction ships can only become targets if this turret is aggroed against them.
        if (candidateTarget.MyFaction.FactionType == turret.SelfFaction.FactionType)
        {
            // in case we are aggroed against friendlies - attack them too
            return IsAggroedAgainstFriendlies(candidateTarget);
        }

        return true;
    }

    /// <summary>
    /// Check whether candidate is a threat to our ship
    /// </summary>
    public bool IsAThreat(OrbitObject candidateTarget)
    {
        if (candidateTarget == null)
        {
            return false;
        }

        // Gets the OrbitObject of the candidate's object; the threat test needs a
        // TargetLockComponent with a Hostile relation.
        var candidateOrbitObject = candidateTarget.GetComponent<OrbitObject>();

        if (candidateOrbitObject == null || candidateOrbitObject.GetComponent<TargetLockComponent>() == null)
        {
            return false;
        }

        return candidateOrbitObject.GetComponent<TargetLockComponent>().TargetRelation.Type == RelationType.Hostile;
    }

    /// <summary>
    /// Check whether this turret is aggroed against the candidate
    /// </summary>
    public bool IsAggroedAgainstFriendlies(OrbitObject candidateTarget)
    {
        if (candidateTarget == null)
        {
            return false;
        }

        if (candidateTarget.MyFaction.FactionType == FactionEnum.SpaceHulk)
        {
            return false;
        }

        var candidateOrbitObject = candidateTarget.GetComponent<OrbitObject>();

        if (candidateOrbitObject == null || candidateOrbitObject.GetComponent<TargetLockComponent>() == null)
        {
            return false;
        }

        return candidateOrbitObject.GetComponent<TargetLockComponent>().TargetRelation.Type == RelationType.Hostile;
    }

    /// <summary>
    /// Evaluates whether the current targets are in range, in the cone and visible, and updates the barrel effects.
    /// </summary>
    public void UpdateActiveElements()
    {
        // With no active target, each flag is true if any potential target meets it; the flags can
        // come from different targets.
        var inBounds = activeTarget != noTarget ? IsInRange(activeTarget) : potentialTargets.Any(target => target != noTarget && IsInRange(target));

        var inCone = activeTarget != noTarget ? IsInCone(activeTarget) : potentialTargets.Any(target => target != noTarget && IsInCone(target));

        // check if the point is occluded
        var notOccluded = activeTarget != noTarget ? !IsOccluded(activeTarget) : potentialTargets.Any(target => target != noTarget && !IsOccluded(target));

        var notOccludedByFriendly = activeTarget != noTarget ? !IsOccludedByFriendly(activeTarget) : potentialTargets.Any(target => target != noTarget && !IsOccludedByFriendly(target));

        foreach (var weaponPivot in turret.pivotRoot.GetComponentsInChildren<WeaponPivot>())
        {
            foreach (var weaponBarrel in weaponPivot.RegisteredBarrels)
            {
                if (weaponBarrel is BarrelSensor barrelSensor)
                {
                    barrelSensor.UpdateActiveVFXState(
                        inBounds,
                        inCone,
                        notOccluded && notOccludedByFriendly
                    );
                }
            }
        }
    }

    public bool IsInRange(WeaponTarget target)
    {
        // Distance is taken on x and y only; depth is ignored.
        return Vector2.Distance(target.Target.transform.position, turret.transform.position) <= turret.maxRange;
    }

    public bool IsInCone(WeaponTarget target)
    {
        // The angle between the turret's up axis and the target direction must be under 2 degrees;
        // this gates the firing visuals only.
        return Vector2.Angle(turret.transform.up, target.GetDirection(turret.transform)) < SHOOTING_PRECISION_ANGLE;
    }

    public bool IsOccluded(WeaponTarget target)
    {
        var deltaToTarget = target.Target.transform.position - turret.transform.position;

        // Hits on the own ship and on the target's root are ignored; any other ship blocks the
        // shot.
        foreach (var hit in Physics.RaycastAll(turret.transform.position, deltaToTarget, deltaToTarget.magnitude))
        {
            var currentShip = hit.collider.transform.root.GetComponent<SpaceCraft>();

            // any other ship between us and the target occludes it
            if (currentShip != null && turret.Ship != currentShip && currentShip.transform != target.Target.root)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsOccludedByFriendly(WeaponTarget target)
    {
        var deltaToTarget = target.Target.transform.position - turret.transform.position;

        foreach (var hit in Physics.RaycastAll(turret.transform.position, deltaToTarget, deltaToTarget.magnitude))
        {
            if (hit.collider == null)
            {
                continue;
            }

            var currentShip = hit.collider.transform.root.GetComponent<SpaceCraft>();

            if (currentShip == null || !currentShip.IsPresent)
            {
                continue;
            }

            // Hits on the own ship and on the target's root do not count as blocking.
            if (turret.Ship == currentShip || currentShip.transform == target.Target.root)
            {
                continue;
            }

            // a ship of our own faction is between us and the target
            if (currentShip.MyFaction.FactionType == turret.SelfFaction.FactionType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Evaluate active elements every physics step
    /// </summary>
    public void FixedUpdate()
    {
        UpdateActiveElements();
    }

    public void PointWeaponTowardsIdleRestingPosition()
    {
        // The idle point is a 2D position; z is dropped, and every pivot is aimed at it.
        var deltaToTarget = turret.idleState - new Vector2(turret.transform.position.x, turret.transform.position.y);

        foreach (var pivot in turret.PortInstanceParent.GetComponentsInChildren<WeaponPivot>())
        {
            pivot.SetLookDirection(deltaToTarget);
        }
    }

    public bool IsWithinSmallDelta(Vector2 delta)
    {
        // don't waste network perf updating the quaternion of the object - aiming the gun should be perceptionally 100% accurate anyway
        return Mathf.Abs(delta.x) <= 0.2f && Mathf.Abs(delta.y) <= 0.2f;
    }

    public void OnMasterClientSwitched(Player newMasterClient)
    {

    }

    public void OnPlayerEnteredRoom(Player newPlayer)
    {

    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {

    }

    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {

    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {

    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the range line from the turret's origin but along this object's up axis.
        Gizmos.DrawLine(turret.transform.position, transform.position + transform.up * turret.maxRange);

        if (targetLockComponent != null)
        {
            Gizmos.DrawLine(transform.position, targetLockComponent.transform.position);
        }
    }
}

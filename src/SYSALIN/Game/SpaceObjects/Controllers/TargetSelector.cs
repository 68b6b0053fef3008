/*
 * Chooses what an NPC attacks on behalf of an owner orbit object. GetBestTarget rethinks every 2
 * seconds, switching to a hacker tied to the current target or else to GetClosestOpponent. Between
 * rethinks, it checks every 4 seconds whether a much closer opponent should take over.
 * GetClosestOpponent works down a priority order: a hostile star-map guard piece, magnet-linked
 * targets, the local player's ship, then the local player's tracked enemies, falling back to the
 * star guard or null. GetValidOpponents yields a qualifying star guard first, then each hostile
 * target from the system's valid-target list.
 */
using System.Collections.Generic;
using SYSALIN.Client.UI;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Gameplay;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
// <summary>
// decides targets based on self, target, proximity, whatever.
// </summary>
    public partial class TargetSelector
    {
        /// <summary>
        /// Seconds between the closer-opponent checks in GetBestTarget.
        /// </summary>
        public const float TARGET_UPDATE_INTERVAL = 4f;
        
        public static readonly Vector2 behavioralCh;
        /// <summary>
        /// Set only by the owner constructor; the target-choosing methods read it without a null
        /// check.
        /// </summary>
        public readonly OrbitObject _owner;

        public OrbitObject _target;
        
        public float _targetSetTime;
        public float _nextThinkTime;
        public float _nextTargetUpdateTime;
        
        /// <summary>
        /// Passed to the system's GetValidTargets by GetValidOpponents.
        /// </summary>
        public AggroHandler customAggroHandler;

        public TargetSelector()
        {
        }

        public TargetSelector(OrbitObject owner)
        {
            _owner = owner;
        }

        public OrbitObject LastTarget
        {
            get
            {
                return this._target;
            }
        }

        public OrbitObject GetBestTarget()
        {
            // Each call either rethinks, every 2 s, or, when no rethink is due, runs the 4-second
            // switch check; a single call never does both.
            if (Time.time > this._nextThinkTime)
            {
                this._targetSetTime = Time.time;
                this._nextThinkTime = Time.time + 2;

                if (this._target != null)
                {
                    // If the current target's owner id maps to an active hacker, the hacker
                    // becomes the target and the closest-opponent search is skipped for this
                    // rethink.
                    var health = this._target.GetComponent<IHealth>();
                    // target the hackers that are interacting with players ships
                    var hacker = MiniGameHandler.GetHacker(health.OwningId);
                    if (hacker != null)
                    {
                        this._target = hacker.PV.GetComponent<OrbitObject>();
                        return this._target;
                    }
                }
                
                this._target = this.GetClosestOpponent();
            }
            else if (Time.time > this._nextTargetUpdateTime)
            {
                this._nextTargetUpdateTime = Time.time + TARGET_UPDATE_INTERVAL;

                // A stationary defense still reports the threat but keeps its current target.
                bool stationaryDefense = this._owner.GetComponent<StationaryController>() != null;

                OrbitObject closestOpponent = this.GetClosestOpponent();
                if (closestOpponent != null && this._target != null && closestOpponent != this._target)
                {
                    float currentTargetSqrMag = (this._target.OrbitLogic.ObjectPosition -
                                                 this._owner.OrbitLogic.ObjectPosition)
                        .magnitude;
                    float closestSqrMag = (closestOpponent.OrbitLogic.ObjectPosition -
                                           this._owner.OrbitLogic.ObjectPosition)
                        .magnitude;

                    // Both distance variables hold plain distances, not squared ones. A switch
                    // needs the current target at least 1300 away and at least 1300 farther than
                    // the closest opponent: 3000 against 1500 switches, 2500 against 1500 does
                    // not.
                    const float sensitivity = 1300f;

                    // if current target target is beyond the sensitivity radius
                    // and the new target is closer than the next target + sensitivity
                    bool switchTarget = currentTargetSqrMag >= sensitivity &&
                                        currentTargetSqrMag >= closestSqrMag + sensitivity;
                    if (switchTarget)
                    {
                        Threat threat = ProxyService.ThreatService().GetThreat(this._owner);
                        threat.TargetThreat(closestOpponent);

                        if (!stationaryDefense)
                        {
                            this._targetSetTime = Time.time;
                            this._target = closestOpponent;
                        }
                    }
                }
            }

            return this._target;
        }

        // accessors
        public bool IsHostileToTarget(OrbitObject target)
        {
            return EnumUtils.HasFlagCachedOverride(this._owner.AlignmentGroup, target.HostileTargets);
        }

        public OrbitObject GetClosestOpponent()
        {
            OrbitObject best = null;

            // A hostile star guard is kept in best as the fallback; without one, a hostile
            // star-map guard piece is returned at once.
            OrbitObject starGuard = this.FindStarGuard();

            // prioritize star guard
            if (starGuard != null && this.IsHostileToTarget(starGuard))
            {
                best = starGuard;
            }
            else if (this._owner.OrbitLogic.System.SystemOriginObject is StarMapController controller)
            {
                if (controller.starGuardPiece != null && this.IsHostileToTarget(controller.starGuardPiece))
                {
                    return controller.starGuardPiece;
                }
            }

            // not target frenly territory
            if (best != null)
            {
                if (!this.IsHostileToTarget(best))
                {
                    best = null;
                }
                else
                {
                    // When the signature distance is 0 or the owner is a player ship, the star
                    // guard is kept only while it is in a player aggro zone. In that case a
                    // player-ship owner takes the first valid opponent instead.
                    float distance = this.GetDistanceToSignature(best);

                    if (distance == 0 || this._owner.AlignmentGroup == AlignmentGroup.PlayerShips)
                    {
                        // star guard is in one of the players aggro zone
                        if (ProxyService.BountyService().IsStarGuardInPlayerAggroZone)
                        {
                            // has te be closest
                            using var enumerator = this.GetValidOpponents().GetEnumerator();
                            if (enumerator.MoveNext() && this._owner.AlignmentGroup == AlignmentGroup.PlayerShips)
                            {
                                best = enumerator.Current;
                            }
                        }
                        else
                        {
                            best = null;
                        }
                    }
                }
            }

            OrbitObject magnetTarget = null;
            // The magnet scan runs only when the owner's own magnet mine is linked to a player,
            // and returns the first other valid opponent whose magnet mine is linked.
            if(this._owner.CaptureUtility.MagnetMine.isLinkedToPlayer)
            foreach (OrbitObject possibleTarget in this.GetValidOpponents())
            {
                if (possibleTarget == best ||
                    magnetTarget != null)
                {
                    continue;
                }

                if (possibleTarget.CaptureUtility.magnetMine != null &&
                    possibleTarget.CaptureUtility.magnetMine.isLinkedToPlayer)
                {
                    magnetTarget = possibleTarget;
                }
            }

            if (magnetTarget != null)
            {
                return magnetTarget;
            }

            Owner owner = Space.Owner.Instance;
            OrbitObject furthestLinkedTarget = null;
            float highestDist = 0;
            // Among linked opponents, a player-ship owner takes the first spacecraft and an owner
            // without a star guard takes the first one. Otherwise the opponent farthest from the
            // star guard wins, and a tie keeps the earlier one.
            foreach (OrbitObject possibleTarget in this.GetValidOpponents())
            {
                if (possibleTarget == best)
                {
                    continue;
                }

                if (((possibleTarget.CaptureUtility.magnetMine != null) &&
                     possibleTarget.CaptureUtility.magnetMine.isLinkedToPlayer) == false)
                {
                    continue;
                }

                if (this._owner.AlignmentGroup == AlignmentGroup.PlayerShips && possibleTarget is ISpaceCraft)
                {
                    return possibleTarget;
                }

                // Without a star guard there is no distance to compare, so the first linked target
                // is taken.
                OrbitObject s2 = starGuard;
                if (s2 == null)
                {
                    return possibleTarget;
                }

                float dStar = (s2.OrbitLogic.ObjectPosition - possibleTarget.OrbitLogic.ObjectPosition)
                    .magnitude;

                if (!(highestDist < dStar))
                {
                    continue;
                }

                highestDist = dStar;
                furthestLinkedTarget = possibleTarget;
            }

            if (furthestLinkedTarget != null)
            {
                return furthestLinkedTarget;
            }

            // The local player's ship is returned when MobileResistance is not available and that
            // ship, or a spacecraft under the player, is owned by player ships.
            bool requiresOperator = ProxyService.ShopItemService().IsItemAvailable(ShopItemId.MobileResistance);
            if (!requiresOperator)
            {
                Player.Player localPlayer = owner.LocalPlayer;
                SpaceCraft localPlayerSpaceCraft = localPlayer.CurrentShip;

                ISpaceCraft playerIntruder = localPlayerSpaceCraft as ISpaceCraft;
                playerIntruder ??= localPlayer.GetComponentInChildren<ISpaceCraft>();

                if (playerIntruder != null && playerIntruder.Owner == AlignmentGroup.PlayerShips)
                {
                    return localPlayerSpaceCraft;
                }
            }
            
            // Player's enemies (player ally enemies technically, but ship owned by player, that is what we prime for)
            if (owner.LocalPhotonPlayer.WinLossTracker.Enemies != null)
            {
                foreach (OrbitObject orbitObject in owner.LocalPhotonPlayer.WinLossTracker.Enemies)
                {
                    ISpaceCraft enemyShip = orbitObject as ISpaceCraft;
                    enemyShip ??= orbitObject.GetComponent<ISpaceCraft>();

                    // With MobileResistance available, the enemy that is the Operator controller
                    // on the local player's ship is skipped; the first remaining enemy owned by
                    // player ships is returned.
                    if (requiresOperator && owner.LocalPlayer.CurrentShip != null &&
                        enemyShip == owner.LocalPlayer.CurrentShip.GetControllerInChildren<Operator>())
                    {
                        continue;
                    }

                    if (enemyShip != null && enemyShip.Owner == AlignmentGroup.PlayerShips)
                    {
                        return orbitObject;
                    }
                }
            }

            // Falls back to the star guard kept above, or null.
            return best;
        }

        /// <summary>
        /// The star guard of the owner's system, or null when the system has no handler or guard.
        /// </summary>
        public OrbitObject FindStarGuard()
        {
            var systemHandler = this._owner.OrbitLogic.System.SystemOriginObject.StarLogic.SystemHandler;
            return systemHandler?.StarGuard != null ? systemHandler.StarGuard.PV.GetComponent<OrbitObject>() : null;
        }

        /// <summary>
        /// Evaluated lazily: each enumeration repeats the star guard lookup and the system query,
        /// and GetClosestOpponent may enumerate it several times in one call.
        /// </summary>
        public IEnumerable<OrbitObject> GetValidOpponents()
        {
            OrbitObject starGuard = this.FindStarGuard();

            if (starGuard != null && this.IsHostileToTarget(starGuard) &&
                starGuard.AlignmentGroup != AlignmentGroup.PlayerShips)
            {
                yield return starGuard;
            }
            else if (this._owner.OrbitLogic.System.SystemOriginObject is StarMapController controller)
            {
                if (controller.starGuardPiece != null && this.IsHostileToTarget(controller.starGuardPiece) &&
                    controller.starGuardPiece.AlignmentGroup != AlignmentGroup.PlayerShips)
                {
                    yield return controller.starGuardPiece;
                }
            }

            List<OrbitObject> validTargets = this._owner.OrbitLogic.System.GetValidTargets(this.customAggroHandler);
            foreach (OrbitObject opponent in validTargets)
            {
                // Null entries and planets not marked dangerous are skipped. A remaining entry
                // passes when the owner's group tests hostile against its HostileTargets, which is
                // the same test IsHostileToTarget makes.
                if (opponent == null ||
                    opponent.PlanetLogic is { Dangerous: false })
                {
                    continue;
                }
                
                if (EnumUtils.HasFlagCachedOverride(this._owner.AlignmentGroup, opponent.HostileTargets))
                {
                    yield return opponent;
                }
            }
        }
    }
}

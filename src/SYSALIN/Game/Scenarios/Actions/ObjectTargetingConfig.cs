/*
 * Turns a targeting mode and optional object references into a lazy sequence of OrbitObject
 * targets for a classifier context, and adds extension methods that resolve a PositioningConfig to
 * a position or check whether it can be resolved. In All mode, ships are matched against two lists
 * of reference objects. A ship passes a list when it has all roles of at least one listed object.
 * The filter list applies only to NPC ships, while the required list applies to all ships. Because
 * GetOrbitObjectTargets is an iterator, its lookups run only when enumeration starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A shared configuration for actions that operates on a collection of objects 
    /// </summary>
    [Serializable]
    public partial struct ObjectTargetingConfig
    {
        /// <summary>
        /// Picks the branch of GetOrbitObjectTargets. Values without their own case use the default
        /// label, which shares the Executor branch.
        /// </summary>
        [SerializeField]
        public ObjectTargetingMode objectTargetingMode;
        
        [SerializeField]
        public CsObjectReference objectRequiredFilter;
        
        [SerializeField]
        public CsObjectReference objectRequired;
        
        /// <summary>
        /// Read only by ToString, as a label when no filter is set. The SpecificFaction branch
        /// targets the context environment instead.
        /// </summary>
        [SerializeField]
        public int factionId;
        
        
        /// <summary>
        /// Both references stay at default (null), so the lists below come out empty and
        /// SpecificTarget yields null.
        /// </summary>
        public ObjectTargetingConfig(ObjectTargetingMode objectTargetingMode, int factionId)
        {
            this.objectTargetingMode = objectTargetingMode;
            this.factionId = factionId;
            this.objectRequiredFilter = default;
            this.objectRequired = default;
        }

        public IEnumerable<OrbitObject> GetOrbitObjectTargets(Classifier.ClassifierContext context)
        {
            // The executor's OrbitObject is looked up only in Executor mode. An unlisted mode
            // reaches the shared Executor branch with this still null, so it yields a single null.
            var executingObject = objectTargetingMode == ObjectTargetingMode.Executor ? context.Executor.GetComponent<OrbitObject>() : null;
            // A null reference becomes an empty list, which the checks below treat as "no
            // constraint". ToList materializes the identifiers once per enumeration instead of
            // querying again for each ship.
            var gameObjectsMatchingFilters = (objectRequiredFilter == null ? new List<OrbitObject>() : objectRequiredFilter.GetIdentifiers(context, false).ToList());
            var objectRequiredList = objectRequired == null ? new List<OrbitObject>() : objectRequired.GetIdentifiers(context, false).ToList();

            switch (objectTargetingMode)
            {
                default:
                case ObjectTargetingMode.Executor: yield return executingObject; break;
                case ObjectTargetingMode.All:
                    foreach (var npcShipListener in GameSession.Instance.Ships.AllShips)
                    {
                        // Ships without a navigation orbit object are never yielded.
                        if (npcShipListener.NavigationOrbitObject == null)
                        {
                            continue;
                        }
                        // Any-of matching: the ship passes the filter list if it holds all roles
                        // of at least one listed object, and null entries are ignored. For
                        // example, with filters A (roles x, y) and B (role z), a ship with role z
                        // passes through B.
                        bool hasEnoughRequiredFilters = false;

                        foreach (var gameObjectsFilter in gameObjectsMatchingFilters)
                        {
                            if (gameObjectsFilter == null)
                            {
                                continue;
                            }
                            // Check if the OrbitObject has all required Roles from the filter
                            if (npcShipListener.NavigationOrbitObject.HasAllRolesFrom(gameObjectsFilter))
                            {
                                hasEnoughRequiredFilters = true;
                                break;
                            }
                        }

                        // The same any-of match is applied to the required list.
                        bool hasEnoughRequired = false;
                        foreach (var gameObjectsRequired in objectRequiredList)
                        {
                            if (gameObjectsRequired == null)
                            {
                                continue;
                            }

                            // Check if the OrbitObject has all required Roles from the filter
                            if (npcShipListener.NavigationOrbitObject.HasAllRolesFrom(gameObjectsRequired))
                            {
                                hasEnoughRequired = true;
                                break;
                            }
                        }
                        
                        // The filter list constrains only NPC ships, so a player ship passes it
                        // regardless. A list that holds only null entries still has a nonzero
                        // Count, so every NPC is skipped.
                        if (gameObjectsMatchingFilters.Count != 0 && hasEnoughRequiredFilters == false && npcShipListener.IsNpc)
                        {
                            continue;
                        }

                        // Unlike the filter list, this check applies to player ships too. A list
                        // of only nulls excludes every ship.
                        if (objectRequiredList.Count != 0 && hasEnoughRequired == false)
                        {
                            continue;
                        }
                        
                        yield return npcShipListener.NavigationOrbitObject;
                    }
                    break;
                // Yields the orbit object of the environment's id; factionId is not used to choose
                // it.
                case ObjectTargetingMode.SpecificFaction: yield return context.Environment.m_id.GetOrbitObject(); break;
                // Yields the first object from objectRequired, or null when the reference is
                // unset, so callers can receive a null element.
                case ObjectTargetingMode.SpecificTarget: yield return objectRequired == null ? null : objectRequired.GetFirst(context); break;
            }
        }

        public override string ToString()
        {
            switch (objectTargetingMode)
            {
                case ObjectTargetingMode.Executor: return $"executor";
                case ObjectTargetingMode.SpecificTarget: return $"specific : {objectRequired}";
                case ObjectTargetingMode.All: return $"all: {objectRequiredFilter}";
                case ObjectTargetingMode.SpecificFaction: return $"faction: {(objectRequiredFilter != null ? objectRequiredFilter.ToString() : factionId.ToString())}";
            }
            // Reached for modes that have no case above.
            return "";
        }
    }

    public static class PositioningModeExtensions
    {
        /// <summary>
        /// Resolves a PositioningConfig to a position. SectorPoint clips the point to the target
        /// sector. TargetObject uses the found object's position relative to the sector's main
        /// root, plus the offset, and falls back to the trigger origin or a fixed far point.
        /// </summary>
        public static Vector3 GetPosition(this PositioningConfig config, GameSessionSector targetSector, Classifier.ClassifierContext context = null)
        {
            switch (config.PositionMode)
            {
                case PositioningMode.SectorPoint: 
                    return config.SectorPoint.GetClippedPoint(targetSector);
                // This guarded case has to come before the plain TargetObject case, which
                // dereferences ObjectRef.
                case PositioningMode.TargetObject when config.ObjectRef == null:
                {
                    if (context != null && context.TriggerCause.m_gameSessionSector != null)
                    {
                        return context.TriggerCause.m_objectOrigin;
                    }
                    else
                    {
                        // Fixed far point, used when there is neither an object nor a trigger
                        // cause sector.
                        return new Vector3(10_000, 10_000, 10_000);
                    }
                }
                case PositioningMode.TargetObject:
                {
                    Vector3 position;
                    var targetObject = config.ObjectRef.GetFirst(context);
                    
                    if (targetObject != null)
                    {
                        position = targetObject.transform.position;
                        if (targetSector != null)
                        {
                            // Subtracts the sector's main root position, or nothing when the
                            // sector has no root. For example, an object at (100,0,50) with the
                            // root at (80,0,0) gives (20,0,50), and the offset is added
                            // afterwards.
                            position -= targetSector.GetMainRoot()?.position ?? Vector3.zero;
                        }
                    }
                    else
                    {
                        if (context != null && context.TriggerCause.m_gameSessionSector != null)
                        {
                            return context.TriggerCause.m_objectOrigin;
                        }
                        else
                        {
                            return new Vector3(10_000, 10_000, 10_000);
                        }
                    }
                    
                    // The offset is added only when an object was found. Jitter and the heading
                    // flag are not applied here.
                    return position + config.PositionOffset;
                }
            }

            // Modes other than SectorPoint and TargetObject yield the zero vector.
            return Vector3.zero;
        }

        /// <summary>
        /// Only TargetObject mode can be invalid: a null ObjectRef or one that resolves no first
        /// object returns false. targetSector is not read.
        /// </summary>
        public static bool HasValidPosition(this PositioningConfig config, GameSessionSector targetSector,
            Classifier.ClassifierContext context)
        {
            if (config.PositionMode != PositioningMode.TargetObject) return true;
            if (config.ObjectRef == null) return false;
            return config.ObjectRef.GetFirst(context, false) != null;
        }
    }
}

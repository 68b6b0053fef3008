/*
 * Mission step that is completed when the sector last shown on radar no longer holds any object
 * matching the required reference. Run records that sector and listens for objects leaving it.
 * Each removal triggers a completion recheck, but only when this client is the instigator.
 * GetTargets scans the sector's objects anew on every call, and both the completion check and the
 * marker list use its result. The derived destroy steps below override Run, the removal handler
 * and the checks while reusing GetTargets.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class DestroyOrbitObject : MissionBehaviour, IMissionEmphasizedUIElement
    {
        [FormerlySerializedAs("objectRequired")] [SerializeField] public CsObjectReference ObjectRequired; //reference object that can be marked and checked for a state
        [FormerlySerializedAs("markerRequiresScan")] [SerializeField] public bool MarkerRequiresScan = false; //whether or not the marker is visible when the targeted object is destroyed, or if it has to be scanned
        /// <summary>
        /// Sector watched for removals. Run sets it only when a radar orbit exists, and
        /// CheckCompletionState never completes while it is null.
        /// </summary>
        public GameSessionSector MissionSector;
        [SerializeField] public BehaviourDisplayTypes behDisplayTypes;

        public BehaviourDisplayTypes BehDisplayTypes => behDisplayTypes;

        public override float UpdateInterval => 2;
        
        public override void Run()
        {
            // Without a radar orbit no sector is watched, so only the direct CheckCompletionState
            // call below runs.
            if (Missions.LastRadarOrbit != null)
            {
                MissionSector = Missions.LastRadarOrbit.Sector;
                MissionSector.SectorOrbitObjectRemoved += OnSectorSpaceObjectRemoved;
            }

            CheckCompletionState();
        }
        
        public virtual void OnSectorSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
        {
            // Only the instigating client reacts to removals, which matches the instigator test in
            // CheckCompletionState.
            if (!IsInstigator())
                return;

            CheckCompletionState();
        }

        /// <summary>
        /// Completed once the watched sector holds none of the required objects; only the
        /// instigating client decides.
        /// </summary>
        public override void CheckCompletionState()
        {
            if (IsInstigator() && MissionSector != null && GetTargets().Count == 0)
                RPCState = MissionPhase.Completed;

            base.CheckCompletionState();
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Entries that compare equal to null are skipped, so only existing transforms are
            // yielded.
            foreach (OrbitObject orbitObject in GetTargets())
            {
                if (orbitObject != null)
                    yield return orbitObject.transform;
            }
        }
        
        /// <summary>
        /// Rebuilds the match list on each call from the radar sector's objects. It returns an
        /// empty list when any of these is missing: the local player, its session data or a linked
        /// object. It also returns empty when the linked object fails its checklist for this
        /// mission, or when no radar orbit is known.
        /// </summary>
        public List<OrbitObject> GetTargets()
        {
            List<OrbitObject> components = new List<OrbitObject>();

            if (Player.LocalPlayer.Instance == null || Player.LocalPlayer.Instance.SessionData == null)
                return components;

            AbstractCloneStarObject csObject = ObjectRequired.LinkedObject;
            if (csObject != null)
            {
                bool passesChecks = csObject.CheckList(Missions.Actions, Player.LocalPlayer.Instance.SessionData, new object[] { mission }, false, true);
                if (passesChecks)
                {
                    if (Missions.LastRadarOrbit == null)
                        return components;
                    
                    // Rules are tried in order: definition source guid, then space station
                    // reference. Those two apply to any object. Ship type, ship name, base names
                    // and entity type follow and apply only to spacecraft.
                    foreach (OrbitObject orbitObject in Missions.LastRadarOrbit.Sector.SpaceObjects)
                    {
                        CsShipData sourceShip = null;

                        //the object explicitly requested
                        if (orbitObject.definition.Source.Guid == csObject.GetGuid())
                        {
                            components.Add(orbitObject);
                            continue;
                        }
                        //space stations
                        if (orbitObject.definition.SpaceStation == ObjectRequired.LinkedObject)
                        {
                            components.Add(orbitObject);
                            continue;
                        }

                        //a specific space craft
                        var spaceCraft = orbitObject as SpaceCraft;
                        if (spaceCraft != null)
                        {
                            sourceShip = spaceCraft.Source;
                            // A spacecraft without source ship data cannot be matched by the
                            // remaining rules and is skipped.
                            if (sourceShip == null)
                                continue;

                            if (sourceShip.Ship.ShipType != null)
                            {
                                if (sourceShip.Ship.ShipType.Guid == csObject.GetGuid())
                                {
                                    components.Add(orbitObject);
                                    continue;
                                }   
                            }
                            
                            if (sourceShip.Ship.ShipName != null)
                            {
                                if (sourceShip.Ship.ShipName.Guid == csObject.GetGuid())
                                {
                                    components.Add(orbitObject);
                                    continue;
                                }
                                    
                                // Base names are compared only when the ship has a ship name set.
                                foreach (CsShipName csShipName in sourceShip.BaseNames)
                                {
                                    if (csShipName.Guid != ObjectRequired.LinkedObject.GetGuid())
                                        continue;
                        
                                    components.Add(orbitObject);
                                    break;
                                }
                            }

                            if (orbitObject.EntityType != null && orbitObject.EntityType.Guid == csObject.GetGuid())
                            {
                                components.Add(orbitObject);
                                continue;
                            }
                        }
                    }
                }
            }

            return components;
        }
    }
}

/*
 * Variant of the destroy step that also watches aggression between spacecraft. When a spacecraft
 * turns aggressive, a target matching ObjectRequired is recorded as hostile. The mission fails
 * instead if the victim is the player or does not match aggressionTargetRequired. Recorded
 * hostiles drive the markers and the UI counter, which UpdateFeedback refreshes before the
 * inherited completion check. HasTarget is the shared matcher: it tries guid fields of the ship
 * first, then compares localised, whitespace-normalised display names.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using SYSALIN.Utils;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class DestroyOrbitObjectAggressive : DestroyOrbitObject
    {
        /// <summary>
        /// Reference that the victim of any aggression must match; a mismatch fails the mission.
        /// </summary>
        [SerializeField] public CsObjectReference aggressionTargetRequired;
        /// <summary>
        /// Copied into the UI counter's CountDown flag by CountHostiles.
        /// </summary>
        [SerializeField] public bool destroyRemainingToComplete;
        /// <summary>
        /// When set, CountHostiles hides the UI counter object.
        /// </summary>
        [SerializeField] public bool hideCount;
        /// <summary>
        /// Hostile targets recorded from aggression events. CountHostiles and GetMarkerTargets read
        /// this list, and it is pruned as objects leave the sector.
        /// </summary>
        public List<IOrbitObject> _hostileObjects = new List<IOrbitObject>();

        public override void Run()
        {
            base.Run();
            // Listening starts after base.Run, so MissionSector has already been set from the
            // radar orbit when the first aggression event arrives.
            GameSystem.EventManager.BeginListening<SpaceCraft, OrbitObject>(EventId.OnSpaceCraftAggressive, OnSpaceCraftAggressive);
        }

        public void OnSpaceCraftAggressive(SpaceCraft aggressionSource, OrbitObject aggressionTarget)
        {
            if (aggressionSource == null || aggressionTarget == null)
                return;
            
            IOrbitObject hostileObject = null;

            // GetTargets is rebuilt on every iteration. A target is picked only while no hostile
            // has been recorded yet and it matches ObjectRequired through HasTarget. Once a
            // hostile exists, the loop picks nothing and the handler returns at the null check
            // below.
            for (var i = 0; i < GetTargets().Count; i++)
            {
                var t = GetTargets()[i];
                // An aggressor without source data stops the handler, but this test runs only when
                // there is at least one target to loop over.
                if (aggressionSource.Source == null)
                    return;

                if ((_hostileObjects == null || _hostileObjects.Count <= 0) && HasTarget(t, ObjectRequired))
                {
                    hostileObject = t;
                    break;
                }
            }

            if (hostileObject == null)
                return;

            // Aggression towards any object carrying a Player component fails the mission at once,
            // without a log entry.
            if (aggressionTarget != null && aggressionTarget.GetComponent<Player.Player>() != null)
            {
                Failed = true;
                return;
            }

            // Any other victim must match aggressionTargetRequired. Otherwise the mission fails,
            // and if a mission log exists, two notifications name the mission and both ships.
            if (!HasTarget(aggressionTarget, aggressionTargetRequired))
            {
                Failed = true;
                
                if (Missions.MissionLog)
                {
                    TextDisplayHandler log = Missions.MissionLog.GetComponent<TextDisplayHandler>();
                    if (log != null)
                    {
                        // The {difficulty} placeholder in the mission name is replaced with the
                        // current Difficulty before display.
                        log.NotificationDisplayMessage(mission.Name.Replace("{difficulty}", Difficulty.ToString()) + " FAILED!", true);
                        log.NotificationDisplayMessage("[" + aggressionSource.Name + "] turned aggressive towards [" + aggressionTarget.Name + "]");
                    }
                }
                
                return;
            }

            if (_hostileObjects == null)
                _hostileObjects = new List<IOrbitObject>();
            
            // Contains keeps a hostile from being listed twice.
            if (!_hostileObjects.Contains(hostileObject))
            {
                _hostileObjects.Add(hostileObject);
            }

            if (!SectorManager.IsValid(MissionSector))
                return;
            // The removal handler is attached again for each recorded aggression while the sector
            // is valid.
            MissionSector.SectorOrbitObjectRemoved += OnSectorSpaceObjectRemoved;
            
        }
        
        /// <summary>
        /// Overrides the base handler, so removals here skip the instigator test and trigger no
        /// completion check; they only prune the hostile list.
        /// </summary>
        public override void OnSectorSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
        {
            if (_hostileObjects != null)
                if (_hostileObjects.Contains(orbitObject))
                {
                    if (_hostileObjects.Count > 0)
                        _hostileObjects.Remove(orbitObject);
                }

            // Detaching on every call removes one subscription per removal event, whether or not
            // the removed object was hostile.
            MissionSector.SectorOrbitObjectRemoved -= OnSectorSpaceObjectRemoved;
        }

        /// <summary>
        /// Rebuilds the UI counter from the recorded hostiles. The label is the localised name of
        /// ObjectRequired, left empty for external requests or when nothing is linked. The count is
        /// the number of hostiles that still match ObjectRequired.
        /// </summary>
        public void CountHostiles()
        {
            string defaultName = "";
            AbstractCloneStarObject csObject = ObjectRequired.LinkedObject;
            if (csObject != null && !(csObject is CsExternalRequest))
            {
                defaultName = csObject.GetGuid();

                if (SDOSingleton<SaveValue>.HasInstance)
                {
                    try
                    {
                        // If localisation throws, the raw guid stays as the label.
                        defaultName = SDOSingleton<SaveValue>.Instance.UseLanguage(defaultName);
                    }
                    catch
                    {
                    }
                }
            }

            // The counter is looked up only while unset, by a case-insensitive name match among
            // the UI counters; if several match, the last one wins.
            if (MissionUICounter == null)
            {
                foreach (GameObject uiCounterObject in TopDownGameplayUI.UICounters)
                {
                    if (uiCounterObject.name.ToLower().Contains("destroyobjectincounter"))
                    {
                        MissionUICounter = uiCounterObject.GetComponent<UICountTrack>();
                    }
                }
            }

            int neededCount = 0;

            if (_hostileObjects != null)
            {
                foreach (IOrbitObject hostileObject in _hostileObjects)
                {
                    if (HasTarget(hostileObject, ObjectRequired))
                        neededCount += 1;
                }
            }

            if (MissionUICounter != null)
            {
                MissionUICounter.CountDown = destroyRemainingToComplete; 
                // The counter runs from 0 to the hostile count, and the clamp keeps that bound at
                // zero or above.
                MissionUICounter.SetCounter(0, Mathf.Clamp(neededCount, 0, int.MaxValue));
                MissionUICounter.SetText(defaultName);
                MissionUICounter.UIGO.SetActive(!hideCount);
            }
        }

        /// <summary>
        /// Tests whether sourceObject's ship type, ship name, base names or entity type equal the
        /// guid of targetType. If none does, it compares sourceObject's localised display name with
        /// the localised name of targetType. External requests set noGuid and always return false.
        /// </summary>
        public bool HasTarget(IOrbitObject sourceObject, CsObjectReference targetType)
        {
            // A reference with no linked object never matches.
            if (targetType.LinkedObject == null)
                return false;

            var csObject = targetType.LinkedObject;
            {
                // Unlike GetTargets, this checklist call passes no mission argument.
                var passesChecks = csObject.CheckList(Missions.Actions, Player.LocalPlayer.Instance.SessionData);
                if (passesChecks)
                {
                    var noGuid = false;
                    string key = "";
                    string defaultName = "";

                    if (csObject is CsExternalRequest)
                    {
                        var externalRequest = csObject as CsExternalRequest;
                        noGuid = true;
                        
                        if (externalRequest.RequestType == CsExternalRequest.ERequestType.StellarObject)
                        {
                            defaultName = externalRequest.StellarObject.Guid;
                        }

                        // The key comes from the field that fits the request type, and only a
                        // stellar-object request also fills defaultName.
                        switch (externalRequest.RequestType)
                        {

                            case CsExternalRequest.ERequestType.StellarObject:
                                key = externalRequest.StellarObject.Guid;
                                break;

                            case CsExternalRequest.ERequestType.DangerType:
                                key = externalRequest.DangerType.Guid;
                                break;

                            case CsExternalRequest.ERequestType.ObjectType:
                                key = externalRequest.ObjectType.Guid;
                                break;

                            case CsExternalRequest.ERequestType.BeaconType:
                                key = externalRequest.BeaconType.Guid;
                                break;

                            case CsExternalRequest.ERequestType.EntityName:
                                key = externalRequest.EntityName.Guid;
                                break;


                            case CsExternalRequest.ERequestType.SpaceStation:
                                key = externalRequest.SpaceStation.Guid;
                                break;

                            case CsExternalRequest.ERequestType.EntityType:
                                key = externalRequest.EntityType.Guid;
                                break;

                            case CsExternalRequest.ERequestType.ShipName:
                                key = externalRequest.ShipName.Guid;
                                break;

                            case CsExternalRequest.ERequestType.ShipType:
                                key = externalRequest.ShipType.Guid;
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        key = csObject.GetGuid();

                        // Without a SaveValue instance defaultName stays empty. If localisation
                        // throws, it keeps the raw guid assigned just before.
                        if (SDOSingleton<SaveValue>.HasInstance)
                        {
                            try
                            {
                                defaultName = key;

                                defaultName = SDOSingleton<SaveValue>.Instance.UseLanguage(key);

                            }
                            catch
                            {
                            }
                        }

                    }

                    if (!noGuid)
                    {
                        // Guid matching walks ship type, ship name, base names (only when a ship
                        // name is set), then entity type, and returns true on the first equal
                        // guid.
                        if (sourceObject != null)
                        {
                            if (sourceObject.Source != null)
                            {
                                if (sourceObject.Source.Ship != null)
                                {
                                    if (sourceObject.Source.Ship.ShipType != null)
                                    {
                                        if (sourceObject.Source.Ship.ShipType.Guid == key)
                                        {
                                            return true;
                                        }
                                    }

                                    if (sourceObject.Source.Ship.ShipName != null)
                                    {
                                        if (sourceObject.Source.Ship.ShipName.Guid == key)
                                        {
                                            return true;
                                        }

                                        foreach (var csShipName in sourceObject.Source.BaseNames)
                                        {
                                            if (csShipName.Guid != key)
                                                continue;

                                            return true;
                                        }
                                    }

                                    if (sourceObject.EntityType != null)
                                    {
                                        if (sourceObject.EntityType.Guid == key)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }

                        // When no guid matched, the object's display name is localised and
                        // normalised for a name comparison.
                        key = sourceObject.DisplayName;

                        if (SDOSingleton<SaveValue>.HasInstance)
                        {
                            try
                            {
                                key = SDOSingleton<SaveValue>.Instance.UseLanguage(key);

                            }
                            catch
                            {
                            }
                        }

                        // Example: a display name of "Raider  Alpha " followed by a line break
                        // loses the break. The first pass then collapses the double space, and the
                        // trailing space is dropped, leaving "Raider Alpha".
                        key = key.Replace("\r", "").Replace("\n", "");
                        // Each pass halves runs of spaces, so a run of four becomes one after two
                        // passes.
                        for (var q = 0; q < 10; q++)
                        {
                            key = key.Replace("  ", " ");
                        }

                        if (key.Length > 0)
                        {
                            // Only a single trailing space is removed; leading spaces are kept.
                            if (key[key.Length - 1] == ' ')
                            {
                                key = key.Remove(key.Length - 1, 1);
                            }
                        }

                        // The comparison ignores case on both sides.
                        if (key.ToLower() == defaultName.ToLower())
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Markers point at recorded hostiles, not at every target in the sector. Entries that are
        /// not OrbitObject instances are skipped.
        /// </summary>
        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (IOrbitObject hostileObject in _hostileObjects)
            {
                OrbitObject orbitObject = hostileObject as OrbitObject;
                if (orbitObject != null)
                    yield return orbitObject.transform;
            }
        }

        public override void UpdateFeedback()
        {
            // The counter is refreshed before the inherited check, which completes the mission
            // once the sector holds no matching targets.
            CountHostiles();

            CheckCompletionState();
        }
    }
}

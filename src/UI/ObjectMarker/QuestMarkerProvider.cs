/*
 * Applies mission data to markers that already exist in the tactical view and restores them
 * afterwards. When a mission behaviour starts or ends, UpdateMarkers filters its marker data to
 * the active sector and calls CreateMemento for each matching marker type. CreateMemento waits,
 * finds the marker, saves its text, type, affiliation and icon in a MarkerMemento, and then writes
 * the behaviour's values. markerMementos holds one memento per marker data and missionMementos
 * holds the marker data kept per behaviour; removal, Relocalize and Clear all work through these
 * two maps, and Clear reverts every memento.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYSALIN.Game;
using FMODUnity;
using SYSALIN.Game.Missions;
using SYSALIN.Network;
using SYSALIN.Space;
using SYSALIN.Objects;
using DG.Tweening;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UIElements;
using Object = UnityEngine.Object;

namespace UI.ObjectMarker
{
    public class QuestMarkerProvider : MultiMarkerProvider<MissionBehaviour> , IMarkerProvider, IDisposable
    {
        /// <summary>
        /// CreateMemento only adds to this map, so the first memento recorded for a data object is
        /// the one Clear reverts to.
        /// </summary>
        public Dictionary<ObjectMarkerData, MarkerMemento> markerMementos = new Dictionary<ObjectMarkerData, MarkerMemento>();

        /// <summary>
        /// Holds each behaviour's marker data as UpdateMarkers left it: in the active sector, with
        /// ship types removed.
        /// </summary>
        public Dictionary<MissionBehaviour, List<ObjectMarkerData>> missionMementos =
            new Dictionary<MissionBehaviour, List<ObjectMarkerData>>();
        
        /// <summary>
        /// UpdateMarkers ignores marker data whose Sector differs from this string; string.Equals
        /// is used, so null matches only null.
        /// </summary>
        public string activeSector = default;

        public void Relocalize(Locale locale)
        {
            foreach (var missionMemento in missionMementos)
            {
                // Only enabled behaviours in the active phase get their marker texts refreshed.
                if (!missionMemento.Key.Enabled || missionMemento.Key.currentState != MissionPhase.Active) continue;

                foreach (var objectMarkerData in missionMemento.Value)
                {
                    if (objectMarkerData == null) continue;
                    
                    var data = objectMarkerData;
                    
                    markerMementos.TryGetValue(data, out var memento);

                    if (memento != null)
                    {
                        // A memento text that has a Value is assigned as it is; otherwise the
                        // string resolved by GetDefaultable from the localized string is assigned.
                        var notLocRef = memento.additionalText.Value != null;
                
                        var markerName = memento.additionalText.GetDefaultable(memento.additionalText.LocalizedStr);

                        if (notLocRef)
                            data.AdditionalText = memento.additionalText;
                        else
                            data.AdditionalText = markerName;
                    }
                }
            }
        }
        public void Init(GameSessionSector obj)
        {
            _listeners.Register(MissionBehaviourConst.Started, OnMissionBehaviourStarted);
            _listeners.Register(MissionBehaviourConst.Ended, OnMissionBehaviourEnded);
            _listeners.Register(ObjectMarkerConst.Relocalize, Relocalize);
        }

        /// <summary>
        /// Markers are tracked per behaviour, so a mission's markers are those of its behaviours.
        /// </summary>
        public static IEnumerable<MissionBehaviour> BehavioursOf(Mission mission)
        {
            if (mission?.BehaviourStates == null) return Enumerable.Empty<MissionBehaviour>();

            // Null states are skipped, and a behaviour shared by several states appears only once.
            return mission.BehaviourStates.Where(x => x != null).SelectMany(x => x.Behaviours).Distinct().ToList();
        }

        public void ClearMarkers(Mission mission, MissionResult result)
        {
            foreach (var behaviour in BehavioursOf(mission))
            {
                missionMementos.TryGetValue(behaviour, out var mementos);

                // Behaviours without any recorded markers are ignored.
                if (mementos == null) continue;

                foreach (var markerData in mementos)
                {
                    RemoveMarkerSingle(behaviour, markerData);
                }

                // The behaviour's entry is dropped after its markers, so a later UpdateMarkers
                // starts a fresh list.
                missionMementos.Remove(behaviour);
            }
        }

        public override void Clear()
        {
            // find all mission related markers and re-enable the objects

            foreach (var missionMemento in missionMementos)
            {
                foreach (var objectMarkerData in missionMemento.Value)
                {
                    if (objectMarkerData == null) continue;

                    // Ghost ships are marked as not investigated again; every other follow target
                    // is reactivated and its Id reset to -1, so each entry needs a follow target.
                    if (objectMarkerData.MarkerType == ObjectMarkerData.EMarkerType.GhostShip)
                    {
                        var gs = objectMarkerData.FollowTarget.GetComponent<GhostShip>();
                        gs.Investigated = false;
                    }
                    else
                    {
                        objectMarkerData.Id = -1;
                        objectMarkerData.FollowTarget.gameObject.SetActive(true);
                    }
                }
            }

            // Mementos are reverted after the objects are reactivated, and both maps are emptied
            // so a later mission starts with no saved state.
            foreach (var memento in markerMementos)
            {
                memento.Value.Revert();
            }

            missionMementos.Clear();
            markerMementos.Clear();
        }

        public void OnMissionBehaviourStarted(MissionBehaviourState obj)
        {
            if (!(obj.Behaviour is MissionBehaviour mbeh)) return;

            UpdateMarkers(mbeh);
        }

        public void UpdateMarkers(MissionBehaviour obj)
        {
            // Works on a copy so the behaviour's own marker list is not changed.
            var markerDatas = obj.markerData.ToList();
            // Collects ship markers that get a memento but are left out of missionMementos.
            var flagged = new ConcurrentBag<ObjectMarkerData>();
            
            // For example, with activeSector "A", entries whose Sector is "B" or null are dropped
            // before any memento is made.
            markerDatas.RemoveAll(x => x == null || !string.Equals(x.Sector, activeSector));

            foreach (var markerData in markerDatas)
            {
                if (markerData == null) continue;

                switch (markerData.MarkerType)
                {
                    // A marker of a destroyed NPC spawner is skipped without a memento, but it
                    // stays in the list stored for the behaviour.
                    case var _ when markerData.IsNPC &&
                                    markerData.DataCarrier is Character_Spawner csp && csp.isDestroyed:
                        continue;
                    case ObjectMarkerData.EMarkerType.PlayerShip:
                    case ObjectMarkerData.EMarkerType.NPCShip:
                    case ObjectMarkerData.EMarkerType.NPCDerelict:
                        // Each ship type gets the behaviour's icon for its kind: player, NPC or
                        // derelict.
                        CreateMemento(obj, markerData, ObjectMarkerData.EAffiliation.Neutral,
                            obj.markerText, markerData.MarkerType switch
                            {
                                ObjectMarkerData.EMarkerType.PlayerShip => obj.iconPlayer,
                                ObjectMarkerData.EMarkerType.NPCShip => obj.iconNPC,
                                ObjectMarkerData.EMarkerType.NPCDerelict => obj.iconDerelict,
                                _ => null
                            });
                        flagged.Add(markerData);
                        break;
                    // Only types not matched above reach this case, so a ship type with
                    // SpawnMarker set still takes the ship branch.
                    case var _ when markerData.SpawnMarker && markerData.IsNPC:
                        CreateMemento(obj, markerData, ObjectMarkerData.EAffiliation.Neutral, obj.markerText);
                        break;
                    case ObjectMarkerData.EMarkerType.InProgress:
                    {
                        // The waiting text takes precedence over the plain marker text when it is
                        // set.
                        var text = obj.waitingForCarrierToFinishText ?? obj.markerText;

                        // An activity carrier supplies its progress icon, or else its world icon;
                        // other carriers leave the icon unchanged.
                        CreateMemento(obj, markerData, ObjectMarkerData.EAffiliation.Neutral, text,
                            markerData switch
                            {
                                { DataCarrier: Activity activity } => activity switch
                                {
                                    _ when activity.ProgressMarkerIcon != null => activity.ProgressMarkerIcon,
                                    _ when activity.WorldIcon != null => activity.WorldIcon,
                                    _ => null
                                },
                                _ => null
                            });
                        break;
                    }
                    // Activity markers keep their own icon.
                    case ObjectMarkerData.EMarkerType.Activity:
                    {
                        var text = obj.waitingForCarrierToFinishText ?? obj.markerText;

                        CreateMemento(obj, markerData, ObjectMarkerData.EAffiliation.Neutral, text);
                        break;
                    }
                }

                if (markerData.MarkerType == ObjectMarkerData.EMarkerType.Activity)
                {
                    if (markerData.DataCarrier is Activity activityData)
                    {
                        // Logs the live activity of activity markers whose reference is not
                        // destroyed.
                        if (activityData.activityReferenceWrapper is { IsNotDestroyed: true })
                        {
                            var activity = activityData.activityReferenceWrapper.Value;
                            
                            Core.Logger.LogError(activity);
                        }
                    }
                }
            }

            foreach (var orbitObject in flagged)
            {
                markerDatas.Remove(orbitObject);
            }

            // An existing list is cleared and refilled, so a repeated call for the same behaviour
            // does not duplicate entries.
            if (!missionMementos.ContainsKey(obj))
                missionMementos.Add(obj, new List<ObjectMarkerData>());
            else
                missionMementos[obj].Clear();

            missionMementos[obj].AddRange(markerDatas);
        }

        public void OnMissionBehaviourEnded(MissionBehaviourState obj)
        {
            if (!(obj.Behaviour is MissionBehaviour mbeh)) return;

            // Ended behaviours go through the same update as started ones, so their markers are
            // applied again rather than removed here.
            UpdateMarkers(mbeh);
        }

        public void CreateMarker(MissionBehaviour behaviour, Transform transform)
        {
            foreach (var markerData in behaviour.markerData)
            {
                if (markerData == null) continue;

                // Test marker data gets an extra memento with the Test affiliation before the
                // regular update.
                if (markerData.isTest)
                {
                    CreateMemento(behaviour, markerData, ObjectMarkerData.EAffiliation.Test,
                        behaviour.markerText);
                }
            }

            UpdateMarkers(behaviour);
        }

        public async void CreateMemento(MissionBehaviour beh, ObjectMarkerData data, ObjectMarkerData.EAffiliation affiliation, DefaultableLocalizedString additionalText, Sprite newIcon = null)
        {
            // Data without a cache id takes the id of a unique-id component under its follow
            // target, or -1 if there is none; without a follow target nothing is done.
            if (!data.IsCached())
            {
                if (data.FollowTarget == null) return;
                
                PlatformUniqueIDComponent uniqueId = data.FollowTarget != null ? data.FollowTarget.GetComponentInChildren<PlatformUniqueIDComponent>() : null;
                data.Id = uniqueId != null ? uniqueId.UID : -1;
            }
            
            // The rest runs after two yields, and if the game starts quitting in between nothing
            // is changed.
            await Task.Yield();
            await Task.Yield();
            if (ResourceManagerHookups.IsQuitting) return;

            var markerManager = Core.Directory.GetService<TacticalSceneViewManager>();
            var marker = markerManager.GetMarker(data);

            // With no marker for this data there is nothing to remember or change.
            if (marker == null)
            {
                return;
            }

            // TryAdd keeps an existing memento, so repeated calls never overwrite the values saved
            // first.
            markerMementos.TryAdd(data, new MarkerMemento
            {
                MementoObject = data,
                additionalText = marker.Data.AdditionalText,
                markerType = marker.Data.MarkerType,
                affiliation = marker.Data.Affiliation,
                oldIcon = marker.Data.Icon?.Value,
                newIcon = newIcon
            });
            marker.Data.AdditionalText = additionalText;
            // The type comes from the data itself, while the affiliation and text come from the
            // behaviour.
            marker.Data.MarkerType = data.MarkerType;
            marker.Data.Affiliation = affiliation;

            // The affiliation class is applied only for cached data; otherwise only the stored
            // value changes.
            if (marker.Data.IsCached())
            {
                marker.UpdateAffiliation(marker.Data.Affiliation, false);
            }

            // Without a new icon the current icon is kept and UpdateIcon is not called.
            marker.Data.Icon.Value = newIcon != null ? newIcon : marker.Data.Icon.Value;
            if (newIcon != null) marker.UpdateIcon(newIcon);
        }

        public override void RemoveMarker(MissionBehaviour key)
        {
            // A behaviour without stored markers is only logged.
            missionMementos.TryGetValue(key, out var data);

            if (data == null)
            {
                Core.Logger.LogWarning($"{key} has no data");
                return;
            }
            
            foreach (var ocm in data)
            {
                RemoveMarkerSingle(key, ocm);
            }

            missionMementos.Remove(key);
        }

        public override void RemoveMarkerSingle(MissionBehaviour key, ObjectMarkerData value)
        {
            if (ResourceManagerHookups.IsQuitting) return;
            
            var tac = Core.Directory.GetService<TacticalSceneViewManager>();
            var marker = tac.GetMarker(value);

            // PiraEncounter markers stay on screen with their container shown, and a memento
            // holding only the type is stored if none exists yet; every other marker is removed
            // from the tactical view.
            if (value.MarkerType == ObjectMarkerData.EMarkerType.PiraEncounter)
            {
                markerMementos.TryAdd(value, new MarkerMemento
                {
                    MementoObject = value,
                    markerType = marker.Data.MarkerType,
                });
                marker.ToggleContainer(true);
            }
            else
            {
                tac.RemoveObjectMarker(marker, true);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Clear runs after the base dispose and reverts all stored marker changes.
            Clear();
        }

        public void CheckIfQuestMarkerExistsForThis(OrbitObjectMarker existingMarker)
        {
            // Marker data is matched by reference; with no match the default pair has a null Value
            // and nothing is removed.
            var memento = missionMementos.FirstOrDefault(x => x.Value.Any(y => existingMarker.Data == y));

            if (memento.Value != null)
            {
                RemoveMarkerSingle(memento.Key, existingMarker.Data);
            }
        }

        public void CleanMarkerMemento(ObjectMarkerData data)
        {
            if (data == null) return;
            
            // Once its memento is removed, Clear will not revert this data.
            if (markerMementos.ContainsKey(data))
            {
                markerMementos.Remove(data);
            }
        }

        public void RemoveQuestMarker(OrbitObjectMarker existingMarker)
        {
            // The markers of every behaviour of the active missions are searched.
            foreach (var behaviour in SYSALIN.Game.Missions.MissionManager.Instance.ActiveMissions.SelectMany(BehavioursOf).ToList())
            {
                missionMementos.TryGetValue(behaviour, out var mementos);

                if (mementos != null)
                {
                    // Matches by Id rather than by reference, and removes the match from every
                    // active behaviour that lists one.
                    var mem = mementos.Find(x => x.Id == existingMarker.Data.Id);
                    if (mem != null)
                        RemoveMarkerSingle(behaviour, mem);
                }
            }
        }
    }

    public class MarkerMemento
    {
        public ObjectMarkerData MementoObject;
        public DefaultableLocalizedString additionalText;
        public ObjectMarkerData.EAffiliation affiliation;
        public ObjectMarkerData.EMarkerType markerType;
        public Sprite oldIcon;
        public Sprite newIcon;

        /// <summary>
        /// Restores the text, type and affiliation saved before the mission change, and the icon
        /// only when one was saved; newIcon is not used here.
        /// </summary>
        public void Revert()
        {
            //Might not have anything to revert, as data has been already reset if player left group.
            if (MementoObject == null) return;
            
            MementoObject.AdditionalText = additionalText;

            if (oldIcon != null) MementoObject.Icon.Value = oldIcon;
            MementoObject.MarkerType = markerType;
            MementoObject.Affiliation = affiliation;
        }
    }
}

/*
 * Watches a set of tagged powered objects and completes the objective along two paths. One path is
 * the power-change callbacks attached in Run; the other is the CheckCompletionState poll. Run
 * fills targetPoweredObjects from target and wantedTag, and both paths and GetMarkerTargets then
 * read that list, so Run must come first. Before completing, the poll also sets the mission
 * category's text to the restore-power string. GetMarkerTargets picks marker transforms according
 * to the wantedMarkers flags.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using Client.Utils;
using Code.Utilities.Attributes;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using Gameplay.Tags;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Player;
using UnityEngine;
using UnityEngine.Localization;
using LocalizationSettings = UnityEngine.Localization.Settings.LocalizationSettings;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Objective that completes once the tagged powered objects have power: with Any as soon as one
    /// of them reports power on, with All once the last of them does.
    /// </summary>
    [Serializable]
    public class SwitchPowerObject : MissionBehaviour
    {
        /// <summary>
        /// Reference whose GameObjectsWithTag lookup supplies the powered objects in Run.
        /// </summary>
        [SerializeField]
        public CsObjectReference target;
        
        [SerializeField]
        public CsTag wantedTag;
        /// <summary>
        /// Filled by Run, then read by the power-change listeners, CheckCompletionState and
        /// GetMarkerTargets.
        /// </summary>
        public List<SpacePlatformPoweredObject> targetPoweredObjects;

        [SerializeField]
        public ObjectScope targetScope;
        
        [SerializeField]
        public MarkerTargets wantedMarkers;

        public CsTag WantedTag
        {
            get { return wantedTag; }
        }

        [Serializable]
        public enum ObjectScope
        {
            Any,
            All,
        }
        
        /// <summary>
        /// Bit flags, so several marker kinds can be combined; GetMarkerTargets tests each bit on
        /// its own.
        /// </summary>
        [Flags]
        public enum MarkerTargets
        {
            None = 0,
            PowerProviders = 1 << 0,
            PowerSystemPropagators = 1 << 1,
            PoweredObject = 1 << 2
        }

        public LocalizedString restorePowerLocalizedString;
        public DefaultableLocalizedString restorePowerDefaultableLocalizedString;

        public override DefaultableLocalizedString DefaultableText
        {
            get
            {
                return restorePowerDefaultableLocalizedString;
            }
        }

        /// <summary>
        /// Despite its name, ends true when the scope's power condition is met, and it is what lets
        /// CheckCompletionState complete.
        /// </summary>
        public bool hasPowerIssue;

        public override float UpdateInterval
        {
            get { return 0.1f; }
        }

        public override void Run()
        {
            // A null wantedTag passes a null tag name to the lookup.
            targetPoweredObjects = target.GameObjectsWithTag<SpacePlatformPoweredObject>(wantedTag != null ? wantedTag.name : null);
            
            
            foreach (var poweredObject in targetPoweredObjects)
            {
                Debug.Log("Created Engine Status Listener on :" + poweredObject.ParentObject.name);

                // Each listener acts only on power-on. Any completes at once, while All completes
                // only when TrueForAll finds every tracked object powered. Power-off events do
                // nothing.
                poweredObject.OnPowerChangeHandler += (isPowered) =>
                {
                    Debug.Log("The Engines are: " + (isPowered ? "on" : "off"));
                    if (isPowered && (targetScope == ObjectScope.Any || targetPoweredObjects.TrueForAll(o => o.IsPowered)))
                    {
                        Complete();
                    }
                };
            }
        }

        public override void CheckCompletionState()
        {
            if (targetPoweredObjects == null)
            {
                Debug.Log("The Target Power list is empty");
                return;
            }

            // Counts the powered objects, which the scope tests below compare against the list
            // size.
            int poweredCounter = 0;

            for (var i = 0; i < targetPoweredObjects.Count; i++)
            {
                var poweredObject = targetPoweredObjects[i];
                if (poweredObject.IsPowered)
                {
                    poweredCounter++;
                    Debug.Log("HasPower = true on:" + poweredObject.ParentObject.name);
                }
                else
                {
                    Debug.Log("HasPower = false on:" + poweredObject.ParentObject.name);

                }
                
            }

            // Example with 3 objects, 2 of them powered: All compares 2 to 3 and leaves
            // hasPowerIssue false, while Any sees 2 >= 1 and sets it true. With an empty list, All
            // compares 0 to 0 and sets it true, but the completion loop below then has nothing to
            // visit.
            if (targetScope.Equals(ObjectScope.All))
            {
                Debug.Log("all engines need to be on to issue task completion");
                hasPowerIssue = false;
                if (poweredCounter.Equals(targetPoweredObjects.Count))
                {
                    hasPowerIssue = true;
                }
            }

            if (targetScope.Equals(ObjectScope.Any))
            {
                Debug.Log("any engine needs to be on to issue task completion");
                hasPowerIssue = false;
                if (poweredCounter >= 1)
                {
                    hasPowerIssue = true;
                }
            }
            
            if (hasPowerIssue)
            {
                Debug.Log("we have a power issue");
                var myMissionCategory = Mission.MissionGroup.MissionCategory;

                // Falls back to the literal "Restore power" when the defaultable string is null or
                // not valid.
                var overload =
                    restorePowerDefaultableLocalizedString != null && restorePowerDefaultableLocalizedString.IsValid ? restorePowerDefaultableLocalizedString.String : "Restore power";
                    
                myMissionCategory.SetTextOverload(overload);
                
                // Refreshes the category and completes once for each powered object it finds, so
                // with Any at least one pass through this branch happens.
                foreach (var poweredObject in targetPoweredObjects)
                {
                    if (poweredObject.IsPowered)
                    {
                        myMissionCategory.Refresh();
                        Complete();
                    }
                }
            }

        }
        
        /// <summary>
        /// Yields power providers, then propagators, then the powered objects themselves, each
        /// group only when its flag is set; None yields nothing.
        /// </summary>
        public override IEnumerable<Transform> GetMarkerTargets()
        {
            //SpacePlatformPoweredObject has innerPowerProvider
            
            if ((wantedMarkers & MarkerTargets.PowerProviders) != 0)
            {
                foreach (var poweredObject in targetPoweredObjects)
                {
                    foreach (var stat in poweredObject.innerPowerProviders)
                    {
                        yield return stat.transform;
                    }
                }
            }
            
            if ((wantedMarkers & MarkerTargets.PowerSystemPropagators) != 0)
            {
                foreach (var poweredObject in targetPoweredObjects)
                {
                    foreach (var stat in poweredObject.powerSystemPropagators)
                    {
                        yield return stat.transform;
                    }
                }
            }

            if ((wantedMarkers & MarkerTargets.PoweredObject) != 0)
            {
                foreach (var poweredObject in targetPoweredObjects)
                {
                    yield return poweredObject.transform;
                }
            }
        }
    }
}

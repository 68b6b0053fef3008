/*
 * Completes the objective when power turns on for one of the cell modules tagged under
 * moduleTarget. Run finds the modules and subscribes OnPowerStateChange on each module's power
 * capability. It also hooks the host spacecraft's module add and remove events, which keep
 * matchingModules in step. End unhooks those events and switches power off on every tracked
 * module. CheckCompletionState rebuilds the list whenever its size differs from a fresh tag
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Gameplay.Enhancements;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class TurnOnModule : MissionBehaviour
    {
        [SerializeField]
        public CsObjectReference moduleTarget;
        
        /// <summary>
        /// Shared by the add and remove handlers, End, GetMarkerTargets and CheckCompletionState.
        /// </summary>
        public List<CellModule> matchingModules;

        public override void Run()
        {
            FindMatchingModules();
            matchingModules.ForEach(a =>
            {
                // Asks for the IPowerStateConsumer capability and attaches the listener only when
                // that capability also implements IPowerStateProvider; other modules get none.
                if (a.GetCapability<IPowerStateConsumer>() is IPowerStateProvider power)
                    power.OnPowerChange += OnPowerStateChange;
            });
        }

        public void FindMatchingModules()
        {
            // We capture modules first so we can handle removals cleanly.
            matchingModules = moduleTarget.GameObjectsWithTag<CellModule>();

            // Host objects come from the same reference under the HostObject tag; a spacecraft
            // host reports module changes through its events.
            var host = moduleTarget.GameObjectsWithTag<SpaceBehaviour>("HostObject");
            host.ForEach(a =>
            {
                
                var spaceCraft = a as ISpaceCraft;
                if (spaceCraft != null)
                {
                    spaceCraft.ModuleRemoveEvents += OnModuleRemoved;
                    spaceCraft.ModuleAddEvents += OnModuleAdded;
                    spaceCraft.ModuleDeconstructingEvents += OnModuleDeconstructing;
                }
                else
                {
                    // When the host is not itself a spacecraft, the handlers go instead to every
                    // space object built from the same template that is an ISpaceCraft.
                    var spaceObject = SpaceObjectTemplate.Find(a.Template.GetId()).OfType<ISpaceCraft>().ToList();
                    spaceObject.ForEach(v =>
                    {
                        v.ModuleRemoveEvents += OnModuleRemoved;
                        v.ModuleAddEvents += OnModuleAdded;
                        v.ModuleDeconstructingEvents += OnModuleDeconstructing;
                    });
                }
            });
        }

        public void OnModuleRemoved(ISpaceCraft a, CellModule targetModule)
        {
            matchingModules.Remove(targetModule);
        }

        public void OnModuleAdded(ISpaceCraft a, CellModule targetModule)
        {
            // Duplicate add events are ignored, so each module appears once in the list.
            if (!matchingModules.Contains(targetModule))
            {
                matchingModules.Add(targetModule);
            }
        }

        public void OnModuleDeconstructing(CellModule targetModule, bool isConstructing)
        {
        }

        public override void End(MissionResult result)
        {
            // Unhooks only those hosts that are themselves spacecraft.
            var host = moduleTarget.GameObjectsWithTag<SpaceBehaviour>("HostObject");
            host.ForEach(a =>
            {                
                if (a is ISpaceCraft spaceCraft)
                {
                    spaceCraft.ModuleRemoveEvents -= OnModuleRemoved;
                    spaceCraft.ModuleAddEvents -= OnModuleAdded;
                    spaceCraft.ModuleDeconstructingEvents -= OnModuleDeconstructing;
                }
            });

            // Ending switches power off on every tracked module; a module with no power capability
            // is skipped.
            matchingModules.ForEach(a =>
            {
                var power = a.GetCapability<IPowerStateConsumer>() as IPowerStateProvider;
            if (power != null)
            {
                power.IsPowerOn = false;
                power.OnPowerChange -= OnPowerStateChange;
            }

            });
        }

        /// <summary>
        /// Mission doesn't succeed until power is on.
        /// </summary>
        public void OnPowerStateChange(bool isOn)
        {
            if (isOn)
                Complete();
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Maps a capability type to the transform used as its marker. Only IPowerStateConsumer
            // is listed, so each module yields the transform of its power capability. The first
            // module without that capability ends the whole sequence through yield break, so later
            // modules yield nothing.
            var markerSwitch = new Dictionary<Type, Func<Component, Transform>>
            {
                {typeof(IPowerStateConsumer), c => c.transform}
            };

            foreach (var module in matchingModules)
            {
                foreach (var kvp in markerSwitch)
                {
                    var power = module.GetCapability(kvp.Key);

                    if (power != null)
                        yield return kvp.Value(power as Component);
                    else
                        yield break;
                }
            }
        }

        public override void CheckCompletionState()
        {
            // Compares sizes only, so replacing one module with another while keeping the count
            // the same does not trigger a rebuild.
            if (matchingModules.Count != moduleTarget.GameObjectsWithTag<CellModule>().Count)
            {
                matchingModules.Clear();
                FindMatchingModules();
                
                matchingModules.ForEach(a =>
                {
                    GetMarkerTargets();
                });
            }
        }
    }
}

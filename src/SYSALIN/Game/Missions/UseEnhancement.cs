/*
 * Tracks the enhancements tagged under moduleTarget and listens to their state changes. Run fills
 * the list, subscribes OnEnhancementChange on each enhancement and calls it once with the current
 * state; End unsubscribes. CheckCompletionState rebuilds the list and its subscriptions whenever
 * its size differs from a fresh lookup. GetMarkerTargets points markers at the eject engine drive
 * pods and power drain pods in the list.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using Gameplay.Enhancements;
using JetBrains.Annotations;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public sealed class UseEnhancement : MissionBehaviour
    {
        [SerializeField]
        public CsObjectReference moduleTarget;
        
        public List<Enhancement> targetEnhancements;
        
        public override void Run()
        {
            FindMatchingEnhancements();

            targetEnhancements.ForEach(a =>
            {
                a.StateChanged += OnEnhancementChange;
                OnEnhancementChange(a.State);
            });
        }

        public void OnEnhancementChange(EnhancementState enhancementState)
        {
        }

        /// <summary>
        /// Clears the existing list, then replaces the field with the lookup's result, so the
        /// cleared list object is not the one kept.
        /// </summary>
        public void FindMatchingEnhancements()
        {
            if (targetEnhancements == null)
            {
                targetEnhancements = new List<Enhancement>();
            }

            targetEnhancements.Clear();
            // We capture modules first so we can handle removals cleanly.

            targetEnhancements = moduleTarget.GameObjectsWithTag<Enhancement>();
        }

        public override void End(MissionResult result)
        {
            targetEnhancements.ForEach(a =>
            {
                a.StateChanged -= OnEnhancementChange;
            });
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (var pod in targetEnhancements)
            {
                // Only these two pod types get a marker; other enhancements are skipped.
                switch (pod)
                {
                    case EjectEngineDrivePod ejectEngineDrivePod:
                        yield return ejectEngineDrivePod.transform;
                        break;
                    case PowerDrainPod powerDrainPod:
                        yield return powerDrainPod.transform;
                        break;
                }
            }
        }

        public override void CheckCompletionState()
        {
            if (targetEnhancements.Count != moduleTarget.GameObjectsWithTag<Enhancement>().Count)
            {
                // Old subscriptions are removed before the rebuild, so an enhancement that is
                // still present ends up with exactly one handler again.
                targetEnhancements.ForEach(a =>
                {
                    a.StateChanged -= OnEnhancementChange;
                });

                targetEnhancements.Clear();

                FindMatchingEnhancements();

                targetEnhancements.ForEach(a =>
                {
                    a.StateChanged += OnEnhancementChange;
                    OnEnhancementChange(a.State);
                    GetMarkerTargets();
                });
            }
        }
    }
}

/*
 * Works like ObjectiveStateChanged, but matches objectives by objectiveType.IsValid instead of by
 * one asset. Activate subscribes to the static objective event, and Deactivate unsubscribes.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class ObjectiveTypeChanged : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public ObjectiveType objectiveType;
        public ObjectiveStateFilter stateFilter;
        public bool triggerStaysTrue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // No subscription is made when the filter has All.
            if (!stateFilter.HasState(ObjectiveStateFilter.All))
                Objective.OnObjectiveStateChanged += OnObjectiveStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            Objective.OnObjectiveStateChanged -= OnObjectiveStateChanged;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObjectiveStateChanged(Objective objective, ObjectiveState state)
        {
            // Each term asks HasState about a filter bit only when the state has that quality, and
            // passes 0 otherwise. A non-match clears the value unless triggerStaysTrue is set.
            if (objectiveType.IsValid(objective) && 
                                                (stateFilter.HasState(state.GetCompletedState()          ? ObjectiveStateFilter.Completed : 0) || 
                                                 stateFilter.HasState(state.IsStarted()                    ? ObjectiveStateFilter.Started   : 0) || 
                                                 stateFilter.HasState(state.IsFail()                       ? ObjectiveStateFilter.Failed    : 0)))
            	SetValue(true, BuildContext(this));
            else if (!triggerStaysTrue)
            	SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            // Fixed text that names neither the type nor the filter.
            return $"When an Objective Type changes to a given state change to players";
        }
    }
}

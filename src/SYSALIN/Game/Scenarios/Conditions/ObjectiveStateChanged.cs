/*
 * Becomes true when any objective, or the configured one, reports a completed, started or failed
 * state that the filter accepts. Activate subscribes to the static objective event unless the
 * filter has All, and Deactivate unsubscribes. A non-matching change clears the value unless
 * triggerStaysTrue is set.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class ObjectiveStateChanged : AbstractScenarioClassifierCondition
    {
        [Tooltip("Leave blank to react to any Objective")]
        public ObjectiveData objectiveRequired;
        public ObjectiveStateFilter stateFilter;
        public bool triggerStaysTrue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectiveStateChanged(ObjectiveData objectiveRequired, ObjectiveStateFilter stateFilter)
        {
            this.objectiveRequired = objectiveRequired;
            this.stateFilter = stateFilter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // With All in the filter, no handler is attached, so the condition keeps its value.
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
            // An unset objectiveRequired matches any objective; otherwise its asset name must
            // equal the objective's NetworkIdentifier. The state must then satisfy at least one of
            // the selected filter bits.
            if ((!objectiveRequired ||       objectiveRequired.name == objective.NetworkIdentifier) && 
                (stateFilter.HasState(ObjectiveStateFilter.Completed) && state.GetCompletedState() || 
                 stateFilter.HasState(ObjectiveStateFilter.Started)   && state.IsStarted()           || 
                 stateFilter.HasState(ObjectiveStateFilter.Failed)    && state.IsFail())) SetValue(true, BuildContext(this));
            else if (!triggerStaysTrue)
                                           SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            string action;
            // Only the first selected state, in the order completed, started, failed, is named.
            // For example, Started together with Failed reads "start".
            if (stateFilter.HasState(ObjectiveStateFilter.Completed))
                action = "complete";
            else if (stateFilter.HasState(ObjectiveStateFilter.Started))
                action = "start";
            else if (stateFilter.HasState(ObjectiveStateFilter.Failed))
                action = "fail";
            else
                action = stateFilter.ToString();
            
            // Names the objective only when its DisplayName differs from its asset name; otherwise
            // the text reads Any Objective.
            return $"When {(objectiveRequired && objectiveRequired.DisplayName != objectiveRequired.name ? $"Objective {objectiveRequired.DisplayName}" : "Any Objective")} gets a \"{action}\" state change sent to players";
        }
    }
}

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
            // As with ObjectiveStateChanged, a filter containing ALL never subscribes.
            if (!stateFilter.HasState(ObjectiveStateFilter.ObjectiveState.ALL))
                ObjectivesRegistry.ObjectiveStateChanged += OnObjectiveStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObjectiveStateChanged(Objective objective, ObjectiveState state)
        {
            // Each inactive state maps to 0. objective.data must not be null.
            if ((objective.data.objectiveType == objectiveType) && 
                                                (stateFilter.HasState(state.GetCompletedState()          ? ObjectiveStateFilter.ObjectiveState.COMPLETE : 0) || 
                                                 stateFilter.HasState(state.isStarted                    ? ObjectiveStateFilter.ObjectiveState.START    : 0) || 
                                                 stateFilter.HasState(state.isFail                       ? ObjectiveStateFilter.ObjectiveState.FAIL     : 0)))
            	SetValue(true, BuildContext(this));
            else if (!triggerStaysTrue)
            	SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            return $"When an Objective Type changes to a given state change to players";
        }
    }
}

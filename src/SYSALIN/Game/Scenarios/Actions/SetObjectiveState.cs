using System;
using SYSALIN.Space;
using Gameplay.Loot;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Sets one objective's state for the environment's id.
    /// </summary>
    [Serializable]
    public class SetObjectiveState : AbstractScenarioClassifierAction
    {
        public ObjectiveData objectiveToSet;
        public ObjectiveState state;

        public SetObjectiveState(ObjectiveData objectiveToSet, ObjectiveState state)
        {
            this.objectiveToSet = objectiveToSet;
            this.state = state;
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // The environment id's value keys the objective state, so each environment holds its
            // own; a context with no trigger (a timer's) keeps it under 0.
            ObjectiveManager.SetObjectiveState(context.Environment?.m_id.m_value ?? 0, objectiveToSet, state, context);
        }

        public override string GetDescription()
        {
            return $"<b>Objective State : {state}</b>";
        }
    }
}

/*
 * Holds a list of entries, each pairing a list of scenario criteria with one child action, and on
 * Invoke runs every entry whose criteria are all met, in list order, rather than stopping at the
 * first match. Deactivate and Validate call the base first and then reach each child. ActionLogic
 * and ActionsText expose the children to other code, skipping or labelling missing ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// `CriteriaBasedAction` is an `AbstractScenarioClassifierAction` that represents a scenario action that can be invoked based on
    /// criteria.
    /// </summary>
    [Serializable]
    public class CriteriaBasedAction : AbstractScenarioClassifierAction, IScenarioActionLogicContainer
    {
        /// <summary>
        /// Represents a list of actions along with the criteria under which they can be invoked.
        /// </summary>
        [Serializable]
        public class ActionEntry
        {
            [SerializeReference] public List<ScenarioCriteria> InvocationCriteria;
            [SerializeReference] public AbstractScenarioClassifierAction Action;
        }

        public List<ActionEntry> Actions = new List<ActionEntry>();

        /// <summary>
        /// Null child actions are filtered out, so callers see only assigned actions.
        /// </summary>
        public IEnumerable<AbstractScenarioClassifierAction> ActionLogic => Actions.Select(x => x.Action).Where(x => x != null);

        /// <summary>
        /// Empty string when there are no entries; a missing action shows as "null", e.g.
        /// "Evaluates Subactions: SetResources,null".
        /// </summary>
        public string ActionsText => Actions.Any() ? $"Evaluates Subactions: {string.Join(",", Actions.Select(x => x.Action?.GetType().Name ?? "null"))}" : "";

        public override void Deactivate(bool gracefulShutdown)
        {
            base.Deactivate(gracefulShutdown);
            foreach(ActionEntry action in Actions)
            {
                action.Action.Deactivate(gracefulShutdown);
            }
        }

        /// <inheritdoc />
        public override void Invoke(Classifier.ClassifierContext context)
        {
            foreach (ActionEntry action in Actions)
            {
                // All returns true for an empty criteria list, so an entry with no criteria runs
                // on every Invoke.
                if (action.InvocationCriteria.All(c => c.IsCriteriaMet()))
                {
                    action.Action.Invoke(context);
                }
            }
        }

        /// <inheritdoc />
        public override void Validate()
        {
            base.Validate();
            foreach(ActionEntry action in Actions)
            {
                bool oldRedTextEnableState = Game.Core.DevOptions.EnableMissingReferenceRedText;
                // Missing-reference red text is switched off only while this child validates, then
                // restored to its previous value.
                Game.Core.DevOptions.EnableMissingReferenceRedText = false;
                action.Action?.Validate();
                Game.Core.DevOptions.EnableMissingReferenceRedText = oldRedTextEnableState;
                action.InvocationCriteria?.ForEach(x => x?.Validate());
            }
        }
    }
}

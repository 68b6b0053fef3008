/*
 * Picks one child action by weighted chance each time it is invoked; entry probabilities are
 * relative weights, not shares that must sum to one. Validate checks each child and warns about
 * entries whose share of the total weight is under one percent. GetAllActionsInChildren flattens
 * nested propagators depth first so callers can reach every descendant action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// This class <see cref="RandomAction"/> represents a class of scenario action responsible for invoking a random action from a pre-defined
    /// collection based on probability
    /// </summary>
    [Serializable]
    public class RandomAction : AbstractScenarioClassifierAction, IClassifierActionPropagator, IScenarioActionLogicContainer
    {
        /// <summary>
        /// This serializable class `ActionEntry` represents an action entry with a specific probability.
        /// </summary>
        [Serializable]
        public class ActionEntry
        {
            [SerializeReference]
            public AbstractScenarioClassifierAction Action;
            [SerializeField]
            public float Probability;
        }
        
        public List<ActionEntry> Actions = new List<ActionEntry>();

        public IEnumerable<AbstractScenarioClassifierAction> ActionLogic => Actions.Select(x => x.Action).Where(x => x != null);

        public string ActionsText => Actions.Any() ? $"Randomly Evaluates One Of: {string.Join(",", Actions.Select(x => x.Action?.GetType().Name ?? "null"))}" : "";

        /// <inheritdoc/>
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
            // Weights are summed so they need not add to one; e.g. weights 2, 1, 1 give a total of
            // 4.
            float totalProbability = Actions.Sum(x => x.Probability);
            float rand = UnityEngine.Random.value * totalProbability;
            // Walks the entries, subtracting each weight until rand falls inside one: with weights
            // 2, 1, 1 and Random.value 0.6, rand is 2.4, the first check fails leaving 0.4, and
            // the second entry runs. At most one entry is invoked, and if every weight is zero
            // none runs, since 0 < 0 fails.
            foreach (ActionEntry randInvokable in Actions)
            {
                float prob = randInvokable.Probability;
                if (rand < prob)
                {
                    randInvokable.Action.Invoke(context);
                    break;
                }

                rand -= prob;
            }
        }

        /// <inheritdoc />
        public override void Validate()
        {
            base.Validate();
            foreach (ActionEntry action in Actions)
            {
                bool oldRedTextEnableState = Game.Core.DevOptions.EnableMissingReferenceRedText;
                Game.Core.DevOptions.EnableMissingReferenceRedText = false;
                action.Action.Validate();
                Game.Core.DevOptions.EnableMissingReferenceRedText = oldRedTextEnableState;
            }
            float totalProbability = Actions.Sum(x => x.Probability);
            for (int i = 0; i < Actions.Count; i++)
            {
                // Warns for each entry whose weight is under 1% of the total, e.g. 1 out of 200
                // (0.5%); the percentage is printed with the entry.
                if (Actions[i].Probability / totalProbability < 0.01f)
                {
                    Debug.LogWarning($"{nameof(RandomAction)} probability is small and may be indicative of a mistake: \"{Actions[i].Action?.ToString() ?? "null"}\" ({(Actions[i].Probability / totalProbability) * 100.0f}%): \n{classifierOwner}", classifierOwner);
                }
            }
        }
        
        /// <summary>
        /// Depth first: each child action is yielded before its own descendants; a null action is
        /// still yielded but not expanded.
        /// </summary>
        public IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren()
        {
            foreach (var x in Actions)
            {
                yield return x.Action;
                var propagator = x.Action as IClassifierActionPropagator;
                if (propagator == null)
                    continue;
                foreach (var other in propagator.GetAllActionsInChildren())
                    yield return other;
            }
        }
    }
}

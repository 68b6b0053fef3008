/*
 * Makes the same weighted random choice as RandomAction, but each entry holds an array of actions
 * and the chosen entry invokes all of them in array order. A new instance starts with two entries
 * of weight 0.5, each holding one plain AbstractScenarioClassifierAction. Deactivate and Validate
 * reach every action in every entry's array, and Validate also warns about entries below one
 * percent of the total weight. GetAllActionsInChildren flattens nested propagators depth first
 * across all entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Alternative to <see cref="RandomAction"/> where each of the entries can have multiple actions
    /// </summary>
    [Serializable]
    public class RandomActions : AbstractScenarioClassifierAction, IClassifierActionPropagator
    {
        /// <summary>
        /// This serializable class `ActionEntry` represents an action entry with a specific probability.
        /// </summary>
        [Serializable]
        public class ActionEntry
        {
            [SerializeReference]
            public AbstractScenarioClassifierAction[] Actions;
            public float Probability;

            /// <summary>
            /// Lists the type name of each action in the entry, writing "null" for empty slots.
            /// </summary>
            public string ActionsText => Actions.Any() ? $"Randomly Evaluates One Of: {string.Join(",", Actions.Select(x => x?.GetType().Name ?? "null"))}" : "";

            public void InvokeAll(Classifier.ClassifierContext context)
            {
                for (int i = 0; i < Actions.Length; i++)
                    Actions[i].Invoke(context);
            }
            public void DeactivateAll(bool gracefulShutdown)
            {
                for (int i = 0; i < Actions.Length; i++)
                    Actions[i].Deactivate(gracefulShutdown);
            }

            public void ValidateAll()
            {
                for (int i = 0; i < Actions.Length; i++)
                    Actions[i].Validate();
            }

            /// <summary>
            /// Grows the array by one: existing actions are copied into a new array one longer, a
            /// placeholder labelled "&lt;Add Action&gt;" goes in the last slot, and the new array
            /// replaces the old one. E.g. an entry with 2 actions ends with 3, the new one at index
            /// 2, and that placeholder is returned to the caller.
            /// </summary>
            public AbstractScenarioClassifierAction AddAction()
            {
                AbstractScenarioClassifierAction[] copiedActions = new AbstractScenarioClassifierAction[Actions.Length + 1];

                Array.Copy(Actions, copiedActions, Actions.Length);
                AbstractScenarioClassifierAction newAction = new AbstractScenarioClassifierAction();
                newAction.ActionText = "<Add Action>";
                copiedActions[copiedActions.Length-1] = newAction;
                Actions = copiedActions;

                return newAction;
            }
        }

        /// <summary>
        /// Default of two entries at 0.5 each, so an untouched action picks either with even odds.
        /// </summary>
        public List<ActionEntry> ActionEntryCollection = new List<ActionEntry>() {new ActionEntry(){Probability=0.5f, Actions = new[]{new AbstractScenarioClassifierAction()}},new ActionEntry(){Probability=0.5f, Actions = new[]{new AbstractScenarioClassifierAction()}}};
        /// <summary>
        /// Joins every entry's ActionsText with commas; empty when there are no entries.
        /// </summary>
        public string ActionEntriesText => ActionEntryCollection.Any() ? $"Actions: {string.Join(", ", ActionEntryCollection.Select(x => x.ActionsText))}" : "";

        /// <inheritdoc/>
        public override void Deactivate(bool gracefulShutdown)
        {
            base.Deactivate(gracefulShutdown);
            foreach(ActionEntry action in ActionEntryCollection)
            {
                action.DeactivateAll(gracefulShutdown);
            }
        }

        /// <inheritdoc />
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Same selection as RandomAction: weights 1 and 3 give a total of 4, and Random.value
            // 0.2 gives rand 0.8, which is under 1, so entry 0 runs all its actions. If every
            // weight is zero no entry runs.
            float totalProbability = ActionEntryCollection.Sum(x => x.Probability);
            float rand = UnityEngine.Random.value * totalProbability;
            for (int i = 0; i < ActionEntryCollection.Count; i++)
            {
                float prob = ActionEntryCollection[i].Probability;
                if (rand < prob)
                {
                    ActionEntryCollection[i].InvokeAll(context);
                    break;
                }

                rand -= prob;
            }
        }

        /// <inheritdoc />
        public override void Validate()
        {
            base.Validate();
            // The total is summed in the same loop that validates each entry, so it is complete
            // only after that loop, before the percentage checks use it.
            float totalProbability = 0;
            foreach(ActionEntry action in ActionEntryCollection)
            {
                bool oldRedTextEnableState = Game.Core.DevOptions.EnableMissingReferenceRedText;
                Game.Core.DevOptions.EnableMissingReferenceRedText = false;
                action.ValidateAll();
                totalProbability += action.Probability;
                Game.Core.DevOptions.EnableMissingReferenceRedText = oldRedTextEnableState;
            }
            for (int i = 0; i < ActionEntryCollection.Count; i++)
            {
                if (ActionEntryCollection[i].Probability / totalProbability < 0.01f)
                {
                    // This warning names this component's game object and its deepest folder
                    // rather than the classifier owner.
                    Debug.LogWarning($"{nameof(RandomActions)} probability is small and may be indicative of a mistake: \"{ActionEntryCollection[i].ActionsText ?? "null"}\" ({(ActionEntryCollection[i].Probability / totalProbability) * 100.0f}%): \n{this.gameObject.FindDeepestFolder()}", this.gameObject);
                }
            }
        }
        
        public IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren()
        {
            // Goes through every entry's array in turn, yielding each action and then, for any
            // that propagate, its descendants depth first.
            foreach (var x0 in ActionEntryCollection)
            foreach (var x in x0.Actions)
            {
                yield return x;
                var propagator = x as IClassifierActionPropagator;
                if (propagator == null)
                    continue;
                foreach (var other in propagator.GetAllActionsInChildren())
                    yield return other;
            }
        }
    }
}

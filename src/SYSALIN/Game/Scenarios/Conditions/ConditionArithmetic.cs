/*
 * Combines child conditions into one value using And, Or or Not mode. Activate computes the value
 * once, then subscribes ConditionChanged to each child's OnConditionChanged and activates that
 * child; Deactivate reverses both steps. Each child event recounts how many children have IsTrue
 * set and republishes the combined result with the child's context. The composite therefore raises
 * its own event for every child event, even when its value stays the same.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    /// <summary>
    /// Evaluate Conditions in AND or OR mode together (like a logical proposition)
    /// </summary>
    [Serializable]
    public class ConditionArithmetic : AbstractScenarioClassifierCondition, IScenarioConditionLogicContainer
    {
        [SerializeField]
        public Mode ConditionMode;

        public enum Mode
        {
            And,
            Or, 
            Not,
        }

        [SerializeReference]
        public List<AbstractScenarioClassifierCondition> Conditions;

        /// <summary>
        /// Interface view of the list; a null Conditions yields an empty sequence here.
        /// </summary>
        IEnumerable<AbstractScenarioClassifierCondition> IScenarioConditionLogicContainer.Conditions => Conditions ?? new List<AbstractScenarioClassifierCondition>();

        public bool TriggerStaysTrue;
        public override Type LocalActivationGameState
        {
            get
            {
                // The first child in list order with a non-null state decides, and later children
                // are not consulted.
                foreach (var cond in Conditions)
                    if (cond.LocalActivationGameState != null)
                        return cond.LocalActivationGameState;

                return base.LocalActivationGameState;
            }
        }
        public override Type LocalDeactivationGameState
        {
            get
            {
                // Same first-match rule as the activation state, applied to deactivation states.
                foreach (var cond in Conditions)
                    if (cond.LocalDeactivationGameState != null)
                        return cond.LocalDeactivationGameState;

                return base.LocalDeactivationGameState;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConditionArithmetic(Mode conditionMode, List<AbstractScenarioClassifierCondition> conditions)
        {
            ConditionMode = conditionMode;
            Conditions = conditions;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Computes a starting value with a null context from the children's current IsTrue
            // before any child is activated. For example, an And over children left false by
            // Validate starts false.
            ConditionChanged(null, false, null);
            
            foreach (var condition in Conditions)
            {
                // Subscribing before calling Activate lets the composite see children that set
                // their value during their own Activate.
                condition.OnConditionChanged += ConditionChanged;
                condition.Activate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            base.Deactivate(gracefulShutdown);
            
            foreach (var condition in Conditions)
            {
                condition.OnConditionChanged -= ConditionChanged;
                condition.Deactivate(gracefulShutdown);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{ConditionMode}[{string.Join(",", Conditions)}]";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            foreach (var condition in Conditions)
                condition.Validate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConditionChanged(AbstractScenarioClassifierCondition abstractScenarioClassifierCondition, bool conditionIsTrue, Classifier.ClassifierContext context)
        {
            var trues = 0;
            var falses = 0;
            foreach (var condition in Conditions)
            {
                if (condition.IsTrue)
                    trues++;
                else
                    falses++;
            }

            switch (ConditionMode)
            {
                case Mode.And:
                {
                    // And is true only when no child is false, so an empty list gives falses 0 and
                    // the result true.
                    SetValue(falses == 0, context);
                    break;
                }
                case Mode.Or:
                {
                    // Or is true when any child is true; an empty list gives false.
                    SetValue(trues > 0, context);
                    break;
                }
                case Mode.Not:
                {
                    // For example, children [true, false] give true, [true, true] give false, and
                    // an empty list gives false.
                    SetValue(falses > 0, context); // equivalent to using an OR condition for true when any is false
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbstractScenarioClassifierCondition AddCondition()
        {
            return null;
        }
    }
}

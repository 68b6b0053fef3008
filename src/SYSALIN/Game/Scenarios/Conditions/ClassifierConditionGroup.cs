/*
 * Combines several scenario conditions into one. The group passes activation and its owner on to
 * its members, listens to each member's change event, and works out its own value again from their
 * current values whenever one changes. CheckCondition instead asks every member afresh with the
 * given context.
 */
using System;
using System.Linq;

namespace SYSALIN.Game.Scenarios.Conditions
{
    /// <summary>
    /// Several conditions met together: all of them (AND) or any one (OR). It is triggered again
    /// whenever one of its conditions changes.
    /// </summary>
    [Serializable]
    public class ClassifierConditionGroup : AbstractScenarioClassifierCondition
    {
        public AbstractScenarioClassifierCondition[] Conditions;
        public ClassifierMode Mode;

        public ClassifierConditionGroup()
        {
        }

        public ClassifierConditionGroup(AbstractScenarioClassifierCondition[] conditions, ClassifierMode mode)
        {
            Conditions = conditions;
            Mode = mode;
        }

        private bool Evaluate(Func<AbstractScenarioClassifierCondition, bool> isMet)
        {
            // A null array counts as empty and null entries are skipped, so an empty AND group is
            // true and an empty OR group is false. For example, members true and false give false
            // under AND and true under OR.
            var conditions = (Conditions ?? Array.Empty<AbstractScenarioClassifierCondition>()).Where(c => c != null);
            return Mode == ClassifierMode.AND ? conditions.All(isMet) : conditions.Any(isMet);
        }

        public override bool CheckCondition(object context)
        {
            return Evaluate(c => c.CheckCondition(context));
        }

        public override void Activate()
        {
            foreach (var condition in Conditions ?? Array.Empty<AbstractScenarioClassifierCondition>())
            {
                if (condition == null)
                {
                    continue;
                }
                // A member that already has an owner keeps it; only members without one take the
                // group's.
                condition.classifierOwner ??= classifierOwner;
                condition.OnConditionChanged += OnMemberChanged;
                condition.Activate();
            }
        }

        public override void Deactivate(bool gracefulShutdown)
        {
            foreach (var condition in Conditions ?? Array.Empty<AbstractScenarioClassifierCondition>())
            {
                if (condition == null)
                {
                    continue;
                }
                // Unhooking first means no change a member raises while shutting down reaches the
                // group.
                condition.OnConditionChanged -= OnMemberChanged;
                condition.Deactivate(gracefulShutdown);
            }
            base.Deactivate(gracefulShutdown);
        }

        private void OnMemberChanged(AbstractScenarioClassifierCondition condition, bool value, Classifier.ClassifierContext context)
        {
            // Uses the members' stored IsTrue values, not a fresh check, and reports the result
            // with the context of the change that triggered it.
            SetValue(Evaluate(c => c.IsTrue), context);
        }
    }
}

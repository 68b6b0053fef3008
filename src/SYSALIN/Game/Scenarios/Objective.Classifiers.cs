using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios.Conditions;

namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// Makes a classifier of the objective, triggered by the conditions given (one alone, or
        /// several met as the mode says), in the objective's first sector, and adds it to the
        /// objective's classifiers.
        /// </summary>
        public Classifier CreateClassifier(AbstractScenarioClassifierCondition[] conditions, ClassifierMode mode, bool startActive)
        {
            Classifiers ??= new List<Classifier>();
            var trigger = conditions != null && conditions.Length == 1
                ? conditions[0]
                : new ClassifierConditionGroup(conditions, mode);
            var classifier = new Classifier
            {
                Id = $"{name}-{Classifiers.Count}",
                startActive = startActive,
                TriggerCondition = trigger,
                Sector = ObjectiveSectors?.FirstOrDefault(s => s != null) ?? primarySector
            };
            Classifiers.Add(classifier);
            return classifier;
        }
    }
}

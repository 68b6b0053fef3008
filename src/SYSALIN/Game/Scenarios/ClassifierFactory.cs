namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Builds the runtime classifiers of an objective from the objective's own classifiers.
    /// </summary>
    public static class ClassifierFactory
    {
        /// <summary>
        /// A copy of the objective's classifier, sharing its conditions and actions and keeping
        /// whether it is for the main objective.
        /// </summary>
        public static Classifier FromObjectiveClassifier(Classifier objectiveClassifier)
        {
            if (objectiveClassifier == null)
                return null;

            var classifier = objectiveClassifier.Copy();
            classifier.IsForMainObjective = objectiveClassifier.IsForMainObjective;
            classifier.objective = objectiveClassifier.objective;
            return classifier;
        }
    }
}

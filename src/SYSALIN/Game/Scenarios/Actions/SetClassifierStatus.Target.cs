namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// SetClassifierStatus as the scenario editor's tools read it: the first classifier it sets,
    /// and the status it sets it to.
    /// </summary>
    public partial class SetClassifierStatus
    {
        /// <summary>
        /// The classifier asset an action points at.
        /// </summary>
        public sealed class ClassifierTarget
        {
            public ClassifierTarget(ClassifierData assetTarget)
            {
                AssetTarget = assetTarget;
            }

            public ClassifierData AssetTarget { get; }
        }

        public ClassifierTarget Classifier => new ClassifierTarget(ClassifierAssets != null && ClassifierAssets.Length > 0 ? ClassifierAssets[0] : null);

        public ClassifierStatus ClassifierAction => Status;
    }
}

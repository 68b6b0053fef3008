namespace Gameplay.Defects
{
    /// <summary>
    /// How far a defect is from being repaired, for context panels. Each puzzle success steps the
    /// defect down one stage, so an active defect at stage k still needs k + 1 successes out of at
    /// most StageCount.
    /// </summary>
    public partial class Defect
    {
        /// <summary>
        /// The defect's name as shown to players: its object's name.
        /// </summary>
        public string DefectName => this.gameObject.name;

        /// <summary>
        /// The active stage's description; empty while the defect is inactive or has no stages.
        /// </summary>
        public string DefectDescription
        {
            get
            {
                if (!this.IsActive || this.defectStages == null || this.activeStageIndex < 0 || this.activeStageIndex >= this.defectStages.Count)
                {
                    return string.Empty;
                }

                return this.GetActiveStage().Description ?? string.Empty;
            }
        }

        /// <summary>
        /// The number of successes needed to repair the defect from its highest stage.
        /// </summary>
        public float MaxResolutionValue => this.defectStages != null ? this.defectStages.Count : 0;

        /// <summary>
        /// The successes already made towards a full repair: all of them while inactive.
        /// </summary>
        public float TotalResult
        {
            get
            {
                if (!this.IsActive)
                {
                    return this.MaxResolutionValue;
                }

                return UnityEngine.Mathf.Max(0f, this.MaxResolutionValue - (this.activeStageIndex + 1));
            }
        }

        /// <summary>
        /// TotalResult as a percentage of MaxResolutionValue; 100 when there are no stages.
        /// </summary>
        public float ResolutionProgressInPercentage => this.MaxResolutionValue > 0f ? 100f * this.TotalResult / this.MaxResolutionValue : 100f;
    }
}

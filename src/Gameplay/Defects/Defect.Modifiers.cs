namespace Gameplay.Defects
{
    public partial class Defect
    {
        /// <summary>
        /// The modifiers of the active stage; empty while the defect is inactive or the stage has
        /// none.
        /// </summary>
        public StatMod[] Modifiers
        {
            get
            {
                if (!this.IsActive || this.defectStages == null || this.activeStageIndex < 0 || this.activeStageIndex >= this.defectStages.Count)
                {
                    return System.Array.Empty<StatMod>();
                }

                var modifiers = this.GetActiveStage().Modifiers;
                return modifiers != null ? modifiers.ToArray() : System.Array.Empty<StatMod>();
            }
        }

        /// <summary>
        /// Resolvable while the defect is active.
        /// </summary>
        public DefectResolutionState State => this.IsActive ? DefectResolutionState.Resolvable : DefectResolutionState.Resolved;
    }
}

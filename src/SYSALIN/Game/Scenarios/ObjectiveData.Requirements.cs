namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What must stand for the objective to be met.
    /// </summary>
    public partial class ObjectiveData
    {
        public ScenarioRequirement[] RequiredClassifiers = new ScenarioRequirement[0];
    }
}

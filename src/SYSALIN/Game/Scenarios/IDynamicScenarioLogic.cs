namespace SYSALIN.Game.Scenarios
{
    public interface IDynamicScenarioLogic
    {
        /// <summary>
        /// Loads content into the given scenario.
        /// </summary>
        void LoadDynamicContent(IScenario scenario);
    }
}

namespace SYSALIN.Game.Scenarios
{
    public interface IQuestLogic
    {
        /// <summary>
        /// Back-reference to the owning scenario, set from outside.
        /// </summary>
        IScenario ScenarioOwner { get; set; }
    }
}

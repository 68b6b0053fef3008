/*
 * Partial; this part lets quest logic get and set its owning scenario.
 */
namespace SYSALIN.Game.Scenarios
{
    public partial interface IQuestLogic
    {
        IScenario ScenarioOwner { get; set; }
    }
}

/*
 * Partial; this part declares loading dynamic content for a given scenario.
 */
namespace SYSALIN.Game.Scenarios
{
    public partial interface IDynamicScenarioLogic
    {
        void LoadDynamicContent(IScenario scenario);
    }
}

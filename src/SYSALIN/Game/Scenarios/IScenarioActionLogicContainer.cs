using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// An action that holds other actions, which the classifier walks as its children.
    /// </summary>
    public interface IScenarioActionLogicContainer
    {
        IEnumerable<AbstractScenarioClassifierAction> ActionLogic { get; }
    }
}

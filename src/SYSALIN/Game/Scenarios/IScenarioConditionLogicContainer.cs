using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Conditions;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A condition built from other conditions, which the classifier walks as its children.
    /// </summary>
    public interface IScenarioConditionLogicContainer
    {
        IEnumerable<AbstractScenarioClassifierCondition> Conditions { get; }
    }
}

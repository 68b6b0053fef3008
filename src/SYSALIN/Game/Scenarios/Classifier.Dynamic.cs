using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        /// <summary>
        /// The classifier's conditions and actions that load dynamic content.
        /// </summary>
        IEnumerable<IDynamicScenarioLogic> IQuestLogic.liste =>
            ConditionsToCheck.OfType<IDynamicScenarioLogic>().Concat(ActionsToCheck.OfType<IDynamicScenarioLogic>());
    }
}

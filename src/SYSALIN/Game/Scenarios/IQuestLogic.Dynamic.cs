using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Game.Scenarios
{
    public partial interface IQuestLogic
    {
        /// <summary>
        /// The dynamic logic this quest logic loads into its scenario; none unless it has some.
        /// </summary>
        IEnumerable<IDynamicScenarioLogic> liste => Enumerable.Empty<IDynamicScenarioLogic>();
    }
}
